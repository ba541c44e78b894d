/*
 * Swaps the visible sword during a weapon-change animation. On entry it clears the change request
 * and hides the sword when WeaponType is 0 or 2. On exit it shows the sword again only when
 * WeaponType is 1.
 */
using UnityEngine;

public class ChangeWeaponAnimation : StateMachineBehaviour
{

    override public void OnStateEnter(Animator anim, AnimatorStateInfo stateInfo, int layerIndex)
    {
        StateManager.Instance.ChangeWeaponFalse();
        // Resetting the trigger stops a still-pending ChangeWeapon from sending the animator
        // straight back into this state after it finishes.
        AnimationController.Instance.anim.ResetTrigger("ChangeWeapon");
        if (AnimationController.Instance.anim.GetInteger("WeaponType") == 0)
        {
            InputHandler.Instance.Sword.gameObject.SetActive(false);
        }
        else if (AnimationController.Instance.anim.GetInteger("WeaponType") == 2)
        {
            InputHandler.Instance.Sword.gameObject.SetActive(false);
        }
    }

    override public void OnStateExit(Animator anim, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (AnimationController.Instance.anim.GetInteger("WeaponType") == 1)
        {
            InputHandler.Instance.Sword.gameObject.SetActive(true);
        }
    }
}
