/*
 * Clears StateManager's IdleAttack flag whenever the animator enters the state carrying this
 * behaviour.
 */
using UnityEngine;

public class FalseIdleAttack : StateMachineBehaviour {

	public	FalseIdleAttack() {

	}
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
			StateManager.Instance.IdleAttack = false;
	}
}
