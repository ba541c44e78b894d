using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets a character controller push rigidbodies it walks into.
/// </summary>
public class ImpactReceiver : MonoBehaviour {

	private CharacterController character;
	/// <summary>
	/// mass is not read anywhere in this class.
	/// </summary>
	private float mass = 3.0f;// defines the character mass
	private Vector3 impact = Vector3.zero;
	bool OnlyOnce = true;
	public float pushPower = 2.0f;
	// Use this for initialization
	private void Start()
	{
		// get the character controller
		character = GetComponent <CharacterController>();
	}

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		Rigidbody body = hit.collider.attachedRigidbody;

		// no rigidbody
		if (body == null || body.isKinematic)
			return;

		// We dont want to push objects below us
		if (hit.moveDirection.y < -0.3f)
			return;

		// Calculate push direction from move direction,
		// we only push objects to the sides never up and down
		Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);

		// Apply the push
		body.velocity = pushDir * pushPower;

		Vector3 dir =  Vector3.forward;
		if (!GetComponent<CharacterController> ().isGrounded) {
			dir += Physics.gravity;
		}
		// Moves the controller forward, plus gravity while airborne, on each contact.
		character.Move(dir * Time.deltaTime);

	}
}
