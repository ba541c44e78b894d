/*
 * Drives a vault: when a StateManager object enters the trigger from behind its forward axis, it
 * sets Vault and each frame plays Climb while moving the player along a Bezier curve. Vault blocks
 * the ground check and input movement elsewhere, and is cleared one second after the curve ends.
 */
using UnityEngine;

public class Vaulting : MonoBehaviour
{
    public BezierCurve climpCurve;
    public float speedModifier;
    private float percentage;
    bool climb;
    GameObject player;

    void OnTriggerEnter(Collider col)
    {
        Vector3 head = col.transform.position - transform.position;

        // A negative dot product means the collider sits behind the trigger's forward direction,
        // so entries from the front are ignored.
        if (Vector3.Dot(transform.forward,head) < 0 && col.gameObject.GetComponent<StateManager>())
        {
            player = col.gameObject;
            climb = true;
           
            StateManager.Instance.Vault = true;
        }
    }

	// Update is called once per frame
	void Update () 
    {
        if (climb && StateManager.Instance.Vault)
        {
            HandleVault();
        }
	}

    void HandleVault()
    {
        if (StateManager.Instance.Vault)
        {

            ///USE .CURVE FILE TO MOVE PLAYER WHILE CLIMBING THE WALL
            StateManager.Instance.Swim = false;
            AnimationController.Instance.anim.SetLayerWeight(2, 0f);
            AnimationController.Instance.anim.Play("Climb");

            float distanceSpeed = climpCurve.length;
            float time = 4f * speedModifier;
            float timeWillSpeedMultiply = time * Time.deltaTime;
            float percentageDuration = timeWillSpeedMultiply / distanceSpeed;
            percentage = percentage + percentageDuration;

            if (percentage > 1.0f)
            {
                Invoke("FalseVault", 1f);
                percentage = 0f;
                climb = false;
            }

            else
            {
                Vector3 objectPosition = climpCurve.GetPointAt(percentage);
                // Keeping the player's own x means the curve drives only height and depth.
                objectPosition.x = player.transform.position.x;
                player.transform.position = objectPosition;
            }
        }
    }

    void FalseVault()
    {
        StateManager.Instance.Vault = false;
    }
   
}
