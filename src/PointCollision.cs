/*
 * Handles the player reaching, or a bullet hitting, an objective point. It clears the point's
 * minimap item, advances the static PointsCollection.Index, and then either activates the next
 * entry in a PointsCollection's Points array or ends the level. Trigger hits find that collection
 * two levels up the hierarchy, while bullet hits use ForKillingMajor_RefofParent. Delayed steps
 * run through Invoke by method name, so renaming those methods breaks them silently.
 */
using UnityEngine;

public class PointCollision : MonoBehaviour
{
	public GameObject MapIcon;
	public GameObject Bomb; // if you want to spawn a bomb and lock player move
	public GameObject ForKillingMajor_RefofParent;
	public GameObject[] Hostage;
	GameObject ForRef;

	private float TempRunSpeed, TempWalkSpeed;
	/// <summary>
	/// Assigned in Start, so with several points in a scene the last one to start is the one
	/// referenced.
	/// </summary>
	public static PointCollision Instance;

	public bool CivilianRescue;

	void Start()
	{
		Instance = this;
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			MainFunctionality(col.gameObject);
		}
	}

	public void BulletHitObjective()
	{
		MapIcon.transform.GetChild (0).GetComponent<bl_MiniMapItem> ().DestroyItem (true);
		
		// Index is static and shared by every marker, so it is bumped first and then read as the
		// next point, if one is left.
		PointsCollection.Index++;
		// Index is compared after the increment: with 3 points and Index at 2, it becomes 3, fails
		// the bound, and no point is activated.
		if (ForKillingMajor_RefofParent.transform.childCount > 0 && PointsCollection.Index < ForKillingMajor_RefofParent.transform.GetComponent<PointsCollection> ().Points.Length) {
			ForKillingMajor_RefofParent.transform.GetComponent<PointsCollection> ().Points [PointsCollection.Index].gameObject.SetActive (true);
			PointsCollection.Object = ForKillingMajor_RefofParent.transform.GetComponent<PointsCollection> ().Points [PointsCollection.Index];
		}
		// Needs at least three children, or GetChild throws before Brake is set.
		Destroy (GetComponent<ParticleSystem> ());
		Destroy (transform.GetChild (0).GetComponent<ParticleSystem> ());
		Destroy (transform.GetChild (1).GetComponent<ParticleSystem> ());
		Destroy (transform.GetChild (2).GetComponent<ParticleSystem> ());
		PointsCollection.Brake = true;
		Invoke ("Disable_Obj_Panel", 2f);
	}

	public void MainFunctionality(GameObject col)
	{
		MapIcon.transform.GetChild (0).GetComponent<bl_MiniMapItem> ().DestroyItem (true);

		// Levels 1 and 4 raise the cutscene flag one second after any point is reached.
		if (PlayerPrefs.GetInt ("LevelSelected") == 1 || PlayerPrefs.GetInt ("LevelSelected") == 4) {
			Invoke ("TriggerCutscene", 1f);
		}
		PointsCollection.Index++;
		// With 4 points and Index going from 0 to 1, Points[1] is activated and becomes the
		// current Object.
		if (PointsCollection.Index < transform.parent.parent.GetComponent<PointsCollection> ().Points.Length) {
			// If the grandparent has one child or none, the level completes two seconds later
			// instead of moving on.
			if (transform.parent.parent.childCount > 1) {
				transform.parent.parent.GetComponent<PointsCollection> ().Points [PointsCollection.Index].gameObject.SetActive (true);
				PointsCollection.Object = transform.parent.parent.GetComponent<PointsCollection> ().Points [PointsCollection.Index];
				print (transform.parent.parent.GetComponent<PointsCollection> ().Points [PointsCollection.Index].gameObject.name);
				// Bomb points also lock the player: control is disabled, the player faces the
				// bomb, plays Pickup, and the bomb appears after 1.1 seconds.
				if (Bomb != null) {
					transform.parent.parent.GetComponent<PointsCollection> ().Points [PointsCollection.Index].gameObject.SetActive (true);
					// Level 7 raises the cutscene flag at once rather than after a delay.
					if (PlayerPrefs.GetInt ("LevelSelected") == 7) {
						TriggerCutscene ();
					}
					// slightlt delay
					Invoke ("ActiveBomb", 1.1f);

					RTSControl.Instance.enabled = false;
					col.transform.LookAt (Bomb.transform);
					PickUpAnimation (col.gameObject);

				}
			} else {
				Invoke ("LevelComplete", 2f);
				PointsCollection.Brake = true;
				gameObject.SetActive (false);
			}

			gameObject.SetActive (false);
		} else if (CivilianRescue) {
			print ("Civilian");
			if (EnemyCount.NoEnemiesLeft) {
				CivilianRescueFunc ();
			}
		} else if (Hostage.Length > 0 && Hostage [0].gameObject != null) {  // in case of rescue a hostage..
			print ("Hostage");
			ObjectiveCompleteText.Instance.StatementTrigger = true;
			for (int i = 0; i < Hostage.Length; i++) {
				Hostage [i].transform.parent = null;
				// The hostage named Master is unparented but keeps its animation and height.
				if (Hostage [i].name != "Master") {
					Hostage [i].GetComponent<Animation> ().CrossFade ("breathing_idle");
					Hostage [i].transform.localPosition = new Vector3 (Hostage [i].transform.localPosition.x, 23.222f, Hostage [i].transform.localPosition.z);
				}
			}
			gameObject.SetActive (false);
		} else {
			print ("Complete");
			Invoke ("LevelComplete", 0f);
			PointsCollection.Brake = true;
			gameObject.SetActive (false);
			
			
		}
		
		
		
	
		
	}
	/// <summary>
	/// Same hostage handling as in MainFunctionality, run only when no enemies remain.
	/// </summary>
	void CivilianRescueFunc()
	{
		ObjectiveCompleteText.Instance.StatementTrigger = true;
		for (int i = 0; i < Hostage.Length; i++) {
			Hostage [i].transform.parent = null;
			if (Hostage [i].name != "Master") {
				Hostage [i].GetComponent<Animation> ().CrossFade ("breathing_idle");
				Hostage [i].transform.localPosition = new Vector3 (Hostage [i].transform.localPosition.x, 23.222f, Hostage [i].transform.localPosition.z);
			}
		}
		gameObject.SetActive (false);
	}

	/// <summary>
	/// ForRef keeps the player for the method invoked 1.5 seconds later.
	/// </summary>
	void PickUpAnimation(GameObject col)
	{
		col.transform.GetComponentInChildren<Animator> ().Play ("Pickup");
		ForRef = col;
		Invoke ("ReturnToPreviousAnimation", 1.5f);
	}

	void TriggerCutscene()
	{
		ObjectiveCompleteText.Instance.StatementTrigger = true;
	}

	void LevelComplete()
	{
		GameOverAndCompleteHandler.Instance.GameCompleteFunc ();
		
	}

	void ActiveBomb()
	{
		Bomb.gameObject.SetActive (true);

	}

}
