/*
 * Holds the game's sound clips behind one named method each, reachable through the static Instance
 * set in Awake. Every method routes through MakeSound.
 */
using UnityEngine;

public class SoundEffectsHelper : MonoBehaviour
{
    public static SoundEffectsHelper Instance;
    public AudioClip Sword1, Sword2,Sword3,NinjaStar,Die,ButtonClickSound,PlayerDieSound;
    private static float Volume = 1.0f;
    public AudioSource audioSource;

    void Awake()
    {
        Instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void ButtonClickSoundEffect()
    {
        MakeSound(ButtonClickSound);
    }

    public void SwordSound1()                              //Sword Sound
    {
        MakeSound(Sword1);
    }

    public void SwordSound2()
    {
        MakeSound(Sword2);
    }

    public void SwordSound3()
    {
        MakeSound(Sword3);
    }


    public void NinjaStarSound()                    //Ninja Star Sound
    {
        MakeSound(NinjaStar);
    }


    public void DieSound()                   //Enemy Die
    {
        MakeSound(Die);
    }

    public void PlayerDieSoundEffect()                        //Player Die
    {
        MakeSound(PlayerDieSound);
    }


    //AUDIOCLIP ORIGINALCLIP
    void MakeSound(AudioClip originalClip)
    {
        // Each clip plays twice: once on the attached AudioSource, and once on a temporary source
        // that PlayClipAtPoint creates at this object's position at the shared static Volume and
        // removes when the clip ends.
        audioSource.PlayOneShot(originalClip);
        AudioSource.PlayClipAtPoint(originalClip, transform.position, Volume);
    }

}
