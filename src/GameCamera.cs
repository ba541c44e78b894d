/*
 * Orbits the camera around the tank transform in LateUpdate, driven by the pad axes, or by a
 * steady automatic spin once Destroyed is set.
 */
using UnityEngine;
 
public class GameCamera : MonoBehaviour
{
	public Transform  tank;
 
	 
	public float distance = 15f;
	public float xSpeed = 50f;
	public float ySpeed = 50f;
 
	public float yMinLimit = -20f;
	public float yMaxLimit = 40f;

	public float heightOffset = 3.5f;

	float x = 0.0f;
	float y = 0.0f;
	public static GameCamera Instance;
	public bool Destroyed;
 
	void Awake ()
	{
		Instance=this;
		Vector3 angles = transform.localEulerAngles;
		// Yaw is stored at ten times its degrees because LateUpdate scales x by 0.1; when
		// Destroyed, x += 1 turns the camera 0.1° per frame.
		x = angles.y * 10f;
		y = angles.x;
 
		if (GetComponent<Rigidbody>() != null)
		{
			GetComponent<Rigidbody>().freezeRotation = true;
		}
	}
 
	void LateUpdate ()
	{
		if (tank != null)
		{
			if (!Destroyed)
			{
				x += CnControls.CnInputManager.GetAxis ("HorizontalPad");
				y -= CnControls.CnInputManager.GetAxis ("VerticalPad");
			} 
			else
			{
				x +=1;
			}
			y = ClampAngle(y , yMinLimit, yMaxLimit);
 
			Quaternion rotation = Quaternion.Euler(y, x * 0.1f, 0);
 
			// With no rotation the camera sits heightOffset above and distance behind the tank,
			// for example 3.5 up and 15 back.
			Vector3	position = rotation * new Vector3(0.0f, heightOffset, -distance) + tank.position;
 
			transform.rotation	= rotation;
			transform.position	= position;
		}
	}
 
	float ClampAngle (float angle, float min, float max)
	{
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}
}
