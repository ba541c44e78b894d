using UnityEngine;
/// <summary>
/// Animator state behaviour that marks the player as off the ground on entering its state.
/// </summary>
public class NotOnGround : StateMachineBehaviour 
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		StateManager.Instance.PlayerOnGround = false;
	}
	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	}
}
