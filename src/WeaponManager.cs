using UnityEngine;

/// <summary>
/// Weapon buttons: 0 sword, 1 melee, 2 throwing stars. ChangeWeaponAnimation finishes the switch.
/// </summary>
public class WeaponManager : MonoBehaviour {

	public void ChangeWeapon (int WeaponType) {
		if (StateManager.Instance.ChangeWeapon) {
			return;
		}
		StateManager.Instance.ChangeWeapon = true;
		AnimationController.Instance.anim.SetInteger ("WeaponType", WeaponType);
		AnimationController.Instance.anim.SetTrigger ("ChangeWeapon");
	}
}
