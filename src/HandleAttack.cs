/*
 * Handles the player's melee, sword and thrown-blade attacks. While the shared StateManager attack
 * flag is set, Update reads the animator's WeaponType and SwordAnim integers, chooses hit-box
 * colliders and passes each one to LaunchAttack. LaunchAttack shrinks each enemy's health-bar fill
 * and calls KillEnemy once the fill reaches zero. ThrowBlade spends one blade from the count shown
 * in the text label, and Invoke calls spawn the blade after 0.4 s and reset state 1 s later. With
 * no blades left, it shows the ad button, and 3 s later WatchAdd plays a rewarded video and sets
 * the count back to 10.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class HandleAttack : MonoBehaviour {

	/// <summary>
	/// Index 0 is the melee box and indexes 1 to 4 are the sword boxes, so the array needs at least
	/// five entries.
	/// </summary>
	public Collider[]  attackHitBoxes;
	/// <summary>
	/// Set in Start, so other scripts (InputHandler calls ThrowBlade through it) can only use it
	/// after this component has started.
	/// </summary>
	public static HandleAttack Instance;
	AnimationController animationController;
	public GameObject NinjaBlade;
	public GameObject BladeThrowPosition;
	GameObject Enemy;
	public GameObject BloodEffect;
	public GameObject WatchAddButton;
	/// <summary>
	/// Holds the blade count as plain digits. BladeAvailable parses it with int.Parse, so any
	/// non-numeric text throws.
	/// </summary>
	public Text text;
	// Use this for initialization
	void Start () {
		
		Instance = this;
		animationController = GetComponent<AnimationController>();
		// Requests a rewarded video at startup so one can be loaded before WatchAdd tries to show
		// it.
		GoogleMobileAdsScript.Instance.RequestRewardBasedVideo ();
    }
	
	// Update is called once per frame
	void Update () {

		// Runs every frame while Attack is set, so the same enemy can be hit again on later
		// frames. LaunchAttack only damages enemies whose EnemyHealth.CanTakeDamage is true.
		if (StateManager.Instance.Attack) {

			// Melee (WeaponType 1) deals damage only on frames where DamageEnemyBool.DamageEnemy
			// is true.
			if(AnimationController.Instance.anim.GetInteger("WeaponType") ==1){
			
				if (DamageEnemyBool.DamageEnemy) {
				
					LaunchAttack (attackHitBoxes [0]);//melee
				}

			}

			if(AnimationController.Instance.anim.GetInteger("WeaponType") ==0)
			{
				// SwordAnim 0 and 2 both sweep boxes 3 and 4, 1 uses box 1 and 3 uses box 2. Any
				// other value hits nothing.
				if (AnimationController.Instance.anim.GetInteger ("SwordAnim") == 0) {
					
					Instance.LaunchAttack (Instance.attackHitBoxes [3]);
					Instance.LaunchAttack (Instance.attackHitBoxes [4]);

				} else if (AnimationController.Instance.anim.GetInteger ("SwordAnim") == 1) {

					Instance.LaunchAttack (Instance.attackHitBoxes [1]);
				} else if (AnimationController.Instance.anim.GetInteger ("SwordAnim") == 2) {
					
					Instance.LaunchAttack (Instance.attackHitBoxes [3]);
					Instance.LaunchAttack (Instance.attackHitBoxes [4]);

				} else if (AnimationController.Instance.anim.GetInteger ("SwordAnim") == 3) {
					
					Instance.LaunchAttack (Instance.attackHitBoxes [2]);

				} 
			}


			}
	}

	/// <summary>
	/// Finds every collider overlapping the given box, then applies damage, reactions and death to
	/// each enemy that can currently take damage. Because it also sets Attack to true, calling it
	/// from outside Update keeps the per-frame attack running.
	/// </summary>
	public void LaunchAttack(Collider col) {

		RotateTowardsEnemy ();
		StateManager.Instance.Attack = true;
		// The test box is built from the collider's world-space bounds centre and extents and is
		// turned by the collider's rotation. It returns all overlapping colliders, and non-enemies
		// are filtered out below.
		Collider[] enemyHit = Physics.OverlapBox (col.bounds.center, col.bounds.extents, col.transform.rotation);

		foreach (Collider c in enemyHit) {
			
			// Every collider tagged Enemy is expected to carry EnemyHealth, FieldOfView and
			// EnemyAttack. Without them, GetComponent returns null and the accesses below throw.
			if (c.gameObject.tag == "Enemy" && c.GetComponent<EnemyHealth>().CanTakeDamage) {
				
				if (c.GetComponent<EnemyHealth> ().CanTakeDamage) {

					c.GetComponent<EnemyHealth> ().CanTakeDamageFunc ();

					if (c.GetComponent <EnemyHealth>().HealthBar.fillAmount > 0) {

						Instantiate (BloodEffect, c.transform.position, c.transform.rotation);

						// The first hit alerts an enemy that has not seen the player, and starts
						// its MineBotAI if it has one.
						if (!c.GetComponent<FieldOfView> ().EnemySeesThePlayerStatic) {
							
							c.GetComponent<FieldOfView> ().EnemySeesThePlayerStatic = true;

							if (c.GetComponent <MineBotAI> () != null) {
								
								c.GetComponent <MineBotAI> ().enabled = true;
								c.GetComponent <MineBotAI> ().canMove = true;
							}
						}

						ButtonController.Instance.StealthKillObj.gameObject.SetActive (false);

						if(!c.GetComponent<EnemyAttack>().MeleeSoldier)
						{
							// For enemies that are not melee soldiers, this sets a fixed local
							// height on the child holding the Animation, both before and after the
							// hit reaction starts.
							c.GetComponentInChildren<Animation>().transform.localPosition = new Vector3(c.GetComponentInChildren<Animation>().transform.localPosition.x,-0.6285659f,c.GetComponentInChildren<Animation>().transform.localPosition.z);
						
						}
						c.GetComponentInChildren<Animation> ().Play ("standing_react_large_gut");
						if(!c.GetComponent<EnemyAttack>().MeleeSoldier)
						{
						
							c.GetComponentInChildren<Animation>().transform.localPosition = new Vector3(c.GetComponentInChildren<Animation>().transform.localPosition.x,-0.6285659f,c.GetComponentInChildren<Animation>().transform.localPosition.z);
						
						}

						// Damage per hit: bosses lose 0.1 from melee and 0.05 from the sword, and
						// other enemies lose 0.4 and 0.1. Example: a normal enemy at full fill 1.0
						// takes melee hits 1.0→0.6→0.2→0, because Image clamps fillAmount at 0, so
						// it dies on the third hit.
						if(c.GetComponent<EnemyHealth>().BOSS)
						{

							if (AnimationController.Instance.anim.GetInteger ("WeaponType") == 1) {
								c.GetComponent <EnemyHealth>().HealthBar.fillAmount -= 0.1f;
							} else {
								c.GetComponent <EnemyHealth>().HealthBar.fillAmount -= 0.05f;
							}

						}
					
						else if(AnimationController.Instance.anim.GetInteger ("WeaponType") == 1)
						{
						
							c.GetComponent <EnemyHealth>().HealthBar.fillAmount -= 0.4f;
						}

						else{
						
							c.GetComponent <EnemyHealth>().HealthBar.fillAmount -= 0.1f;
						
						}

					}
				}

				// Checked after the damage is applied, so the killing hit and the death happen in
				// the same call.
				if (c.GetComponent<EnemyHealth> ().HealthBar.fillAmount <= 0) {
					
					if(c.GetComponent <EnemyHealth> ().BOSS)
					{
						// Completion is scheduled by method name 1 s after a boss dies, so
						// renaming CompleteLevel silently breaks it.
						Invoke ("CompleteLevel", 1f);
					}
					KillEnemy (c);


				}

			}
		}

	}

	void CompleteLevel(){
	GameOverAndCompleteHandler.Instance.GameCompleteFunc();}
	/// <summary>
	/// The player turns only if CloserEnemy returns a target. Keeping only the y and w parts of the
	/// rotation limits the turn to the vertical axis.
	/// </summary>
	void RotateTowardsEnemy(){

		if ( CloserEnemy.Instance.RotateTowardEnemy() != null) {
			transform.LookAt (CloserEnemy.Instance.RotateTowardEnemy().transform);
			transform.rotation = new Quaternion(0,transform.rotation.y,0,transform.rotation.w);
		}
	}

	/// <summary>
	/// Turns the enemy into a corpse. It updates the enemy count, minimap, sound and CloserEnemy's
	/// list, plays a death clip, and strips the AI, collider, health and attack components. It also
	/// clears the player's stealth target so nothing still points at the dead enemy.
	/// </summary>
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
		// Random.Range with integers excludes the upper bound, so r is 0, 1 or 2. Both 0 and any
		// other value fall to standing_death_left_02.
		int r = Random.Range (0, 3);
		if (r == 1) {
			col.gameObject.GetComponentInChildren<Animation> ().Play ("death_from_the_back");

		} else if (r == 2) {
			col.gameObject.GetComponentInChildren<Animation> ().Play ("falling_back_death");

		} else {
			col.gameObject.GetComponentInChildren<Animation> ().Play ("standing_death_left_02");

		}
		// Unity carries out these Destroy calls at the end of the frame, so the components stay
		// readable until then.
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
		this.transform.GetComponentInChildren<StealthKill>().EnemyStealthTarget.Clear ();
		this.transform.GetComponentInChildren<StealthKill>().EnemyPosition = null;
		AnimationController.Instance.anim.SetBool ("ExitLocomotion", false);
	}
	public void ThrowBlade()
	{ 
		// BladeAvailable also spends one blade, so every successful call lowers the count.
		if (BladeAvailable()) {
			AnimationController.Instance.anim.SetBool ("ExitLocomotion", true);
			StateManager.Instance.Idle = true;
			StateManager.Instance.Vault = true;
			RotateTowardsEnemy ();
			print ("ThrowBlade");
			StateManager.Instance.Attack = true;

			// The blade spawns 0.4 s later, after the player has turned and the throw animation
			// has begun.
			Invoke ("ThrowBladeFunc", 0.4f);
		} else {
			WatchAddButton.gameObject.SetActive (true);
			// WatchAdd runs 3 s later by itself, whether or not the button is pressed.
			Invoke ("WatchAdd",3f);
		}
	}
	/// <summary>
	/// Sets the count to 10 as soon as the show call returns. This method does no reward check,
	/// then requests the next video.
	/// </summary>
	public void WatchAdd(){
		GoogleMobileAdsScript.Instance.ShowRewardBasedVideo ();
		GoogleMobileAdsScript.Instance.RequestRewardBasedVideo ();
		text.text = "10";
		WatchAddButton.gameObject.SetActive (false);

	
	}
	void DisableWatchAddButton(){
		WatchAddButton.gameObject.SetActive (false);
	}
	void ThrowBladeFunc(){
		RotateTowardsEnemy ();
		SoundEffectsHelper.Instance.NinjaStarSound ();
		Instantiate (NinjaBlade, BladeThrowPosition.transform.position, transform.rotation);
		AnimationController.Instance.anim.SetBool ("ExitLocomotion", false);
		Invoke ("OriginalState", 1f);}

	void OriginalState(){
		AnimationController.Instance.anim.SetBool ("ExitLocomotion", false);
		StateManager.Instance.Vault = false;
		StateManager.Instance.IdleAttack = false;
	
	}
	/// <summary>
	/// Example: text "3" becomes "2" and the method returns true. Text "0" or a negative number
	/// leaves the text unchanged and returns false.
	/// </summary>
	bool BladeAvailable(){
		int blades = int.Parse (text.text);

		if (blades>0) {
			blades = blades-1;
			text.text = blades.ToString ();
			return true;
		}
			
		return false;
	
	}
}
