/*
 * Turns RTSControl back on whenever the animator leaves this state.
 */
using UnityEngine;

public class ActiveRTSScript : StateMachineBehaviour
{


    override public void OnStateExit(Animator anim, AnimatorStateInfo stateInfo, int layerIndex)
    {
        RTSControl.Instance.enabled = true;
    }
}
