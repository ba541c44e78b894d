using UnityEngine;

public class KunaiRotation : MonoBehaviour
{

	public float xSpeed, ySpeed, zSpeed;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The speeds are degrees per second, scaled by deltaTime for a steady spin.
		transform.Rotate (xSpeed * Time.deltaTime, ySpeed * Time.deltaTime, zSpeed * Time.deltaTime);
	}
}
