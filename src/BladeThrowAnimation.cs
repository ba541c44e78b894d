/*
 * Keeps StateManager.Idle true for as long as the blade-throw state plays, reasserting it every
 * frame so a clear from elsewhere is overridden, and clears it on exit.
 */
using UnityEngine;

public class BladeThrowAnimation : StateMachineBehaviour
{


    override public void OnStateEnter(Animator anim, AnimatorStateInfo stateInfo, int layerIndex)
    {
        StateManager.Instance.Idle = true;
    }
    override public void OnStateUpdate(Animator anim, AnimatorStateInfo stateInfo, int layerIndex)
    {
        StateManager.Instance.Idle = true;
    }
    override public void OnStateExit(Animator anim, AnimatorStateInfo stateInfo, int layerIndex)
    {
        StateManager.Instance.Idle = false;
    }
}
