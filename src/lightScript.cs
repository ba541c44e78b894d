/*
 * Starts the attached Light at intensity 7 and fades it every frame, destroying the object at
 * zero.
 */
using UnityEngine;

public class lightScript : MonoBehaviour
{

	bool Impact;
	public float Sqr;
	// Use this for initialization
	void Start ()
	{
		Impact = true;
		gameObject.GetComponent<Light> ().intensity = 7f;
		Sqr = gameObject.GetComponent<Light> ().intensity * gameObject.GetComponent<Light> ().intensity * (gameObject.GetComponent<Light> ().intensity < 0 ? -1 : 1);
	}

	void Update ()
	{
		if (Impact) {
			// Sqr is 49, so at 60 fps each frame subtracts 60 × 49 × 0.0001 = 0.294.
			gameObject.GetComponent<Light> ().intensity -= (1 / Time.deltaTime) * Sqr * 0.0001f;
			if (gameObject.GetComponent<Light> ().intensity <= 0) {
				Destroy (gameObject);
			}
		}

	}
}
