/*
 * Exposes one public method per attack sound, each forwarding to the matching SoundEffectsHelper
 * call, so other components can trigger the sounds by method name.
 */
using UnityEngine;

public class AttackSounds : MonoBehaviour {

	public void Sword1()
    {
        SoundEffectsHelper.Instance.SwordSound1();
    }
    public void Sword2()
    {
        SoundEffectsHelper.Instance.SwordSound2();
    }
    public void Sword3()
    {
        SoundEffectsHelper.Instance.SwordSound3();
    }
    public void NinjaStar()
    {
        SoundEffectsHelper.Instance.NinjaStarSound();
    }
}
