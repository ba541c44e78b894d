/*
 * Moves the thrown blade forward at speed units per second along the rotation it spawned with, and
 * destroys it after 6 s if it hits nothing. When it touches an enemy it alerts that enemy, removes
 * 0.3 of its health fill, and kills it at zero using the same steps as HandleAttack's KillEnemy.
 * It then hides its trails and mesh and destroys itself 1 s later.
 */
using UnityEngine;
using UnityEngine.AI;

public class NinjaBlade : MonoBehaviour {
	public GameObject BloodEffect;
	public int speed = 15;
	// Use this for initialization
	void Start () {
		
		Destroy (gameObject, 6f);
	}
	void OnTriggerEnter(Collider c) {
		
		
		// Any collider tagged Enemy counts as a hit, and it must carry EnemyHealth and
		// FieldOfView.
		if (c.gameObject.tag == "Enemy" ) {
			if (c.GetComponent <EnemyHealth>().HealthBar.fillAmount > 0) {
				if (!c.GetComponent<FieldOfView> ().EnemySeesThePlayerStatic) {
					c.GetComponent<FieldOfView> ().EnemySeesThePlayerStatic = true;
                    if (c.GetComponent<MineBotAI>() != null)
                    {
                        c.GetComponent<MineBotAI>().enabled = true;
                        c.GetComponent<MineBotAI>().canMove = true;
                    }
				}
				Instantiate (BloodEffect, c.transform.position, c.transform.rotation);
				ButtonController.Instance.StealthKillObj.gameObject.SetActive (false);
				// Example: from full fill, the hits go 1.0→0.7→0.4→0.1→0 (clamped), so the fourth
				// blade kills.
				c.GetComponent <EnemyHealth>().HealthBar.fillAmount -= 0.3f;

			} 
			// Checked after the damage, so the killing blade triggers the death in the same call.
			if (c.GetComponent <EnemyHealth>().HealthBar.fillAmount <=0 ) {

				KillEnemy (c);

			}
			DisableMeshRenderer_AndDestroy ();
		}

	}
	void DisableMeshRenderer_AndDestroy(){
		GetComponent<PigeonCoopToolkit.Effects.Trails.SmokeTrail>().enabled = false;
		GetComponent <PigeonCoopToolkit.Effects.Trails.Trail>().enabled = false;
		// The visible mesh is expected on the first child.
		transform.GetChild (0).GetComponent <MeshRenderer> ().enabled = false;
		Destroy (gameObject, 1f);
	}
	void KillEnemy(Collider col){
		if (EnemyCount.Instance != null) {
			EnemyCount.Instance.DecreaseEnemy ();
		}
		col.GetComponent<bl_MiniMapItem> ().DestroyItem (true);
		SoundEffectsHelper.Instance.DieSound ();
		CloserEnemy.Instance.RemoveDeadEnemy ( col.gameObject);
		if(!col.GetComponent<EnemyAttack>().MeleeSoldier)
		{
			col.GetComponentInChildren<Animation>().transform.localPosition = new Vector3(col.GetComponentInChildren<Animation>().transform.localPosition.x,-0.6285659f,col.GetComponentInChildren<Animation>().transform.localPosition.z);
		}
		// Random.Range with integers gives 0, 1 or 2, and 0 falls to standing_death_left_02.
		int r = Random.Range (0, 3);
		if (r == 1) {
			col.gameObject.GetComponentInChildren<Animation> ().Play ("death_from_the_back");

		} else if (r == 2) {
			col.gameObject.GetComponentInChildren<Animation> ().Play ("falling_back_death");

		} else {
			col.gameObject.GetComponentInChildren<Animation> ().Play ("standing_death_left_02");

		}
		Destroy (col.gameObject.GetComponent<MineBotAI> ());
		Destroy (col.gameObject.GetComponent<FieldOfView> ());
		Destroy (col.gameObject.GetComponent<CapsuleCollider> ());
		Destroy (col.GetComponent<CharacterController> ());
		Destroy (col.GetComponent<ImpactReceiver> ());
		Destroy (col.GetComponent<PathFollow> ());
		Destroy (col.GetComponent<EnemyHealth> ());
		Destroy (col.GetComponent<EnemyAttack> ());
		Destroy (col.GetComponentInChildren<EnemyBack> ());
		col.gameObject.GetComponent <NavMeshAgent>().enabled = false;
		// Unlike HandleAttack, this reaches the stealth state through the static
		// StealthKill.Instance.
		StealthKill.Instance.EnemyStealthTarget.Clear ();
		StealthKill.Instance.EnemyPosition = null;
	}
	void Update()
	{
		// Translate works in local space, so the blade flies along the rotation given at
		// Instantiate.
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
	}

}
