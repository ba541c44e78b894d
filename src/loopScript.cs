/*
 * Spawns chosenEffect at this object's position and rotation, destroys it after loopTimeLimit
 * seconds, then restarts, repeating while the component runs.
 */
using UnityEngine;
using System.Collections;

public class loopScript : MonoBehaviour
{
	
	public GameObject chosenEffect;
	public float loopTimeLimit = 2f;

	void Start ()
	{
		PlayEffect ();

	}

	public void PlayEffect ()
	{
		StartCoroutine ("EffectLoop");
	}

	IEnumerator EffectLoop ()
	{
		GameObject effectPlayer = Instantiate (chosenEffect, transform.position, transform.rotation);
		yield return new WaitForSeconds (loopTimeLimit);
		Destroy (effectPlayer);
		PlayEffect ();
	}
}
