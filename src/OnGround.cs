using UnityEngine;
/// <summary>
/// Animator state behaviour that marks the player as on the ground when its state ends.
/// </summary>
public class OnGround : StateMachineBehaviour 
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	}
	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		StateManager.Instance.PlayerOnGround = true;
		// Clears ExitLocomotion so movement can resume after landing.
		AnimationController.Instance.anim.SetBool ("ExitLocomotion",false);
	}
}
