/*
 * State behaviour for sword attacks. On entry it records an idle attack, shows the weapon trail
 * and clears the combo flag. On exit it resets the attack flags, hides the trail and picks the
 * next swing variant at random.
 */
using UnityEngine;

public class AttackAnimation : StateMachineBehaviour
{

    override public void OnStateEnter(Animator anim, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (StateManager.Instance.Idle)
        {
            StateManager.Instance.IdleAttack = true;
        }
        TrailObj.Instance.ActiveTrail();
        AnimationController.Instance.anim.SetBool("AgainAttack", false);
    }
    override public void OnStateExit(Animator anim, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // AgainAttack is cleared on entry, so it is true here only if it was set again while this
        // state played; in that case IdleAttack stays on for the chained swing.
        if (!AnimationController.Instance.anim.GetBool("AgainAttack"))
        {
            StateManager.Instance.IdleAttack = false;
        }
        TrailObj.Instance.DeactiveTrail();
        AnimationController.Instance.anim.SetBool("ExitLocomotion", false);
        AnimationController.Instance.anim.SetBool("Attack", false);

        StateManager.Instance.Attack = false;
       // The integer Random.Range excludes its upper bound, so i is 0 to 3 and each SwordAnim
       // value gets a one-in-four chance; for example, i == 2 reaches the else branch and sets 2.
       int i= Random.Range(0, 4);
        if(i==0)
        {
            AnimationController.Instance.anim.SetInteger("SwordAnim", 0);
        }
        else if (i == 1)
        {
            AnimationController.Instance.anim.SetInteger("SwordAnim", 1);
        }
        else if (i == 3)
        {
            AnimationController.Instance.anim.SetInteger("SwordAnim", 3);
        }
        else
        {
            AnimationController.Instance.anim.SetInteger("SwordAnim", 2);
        }

    }
}
