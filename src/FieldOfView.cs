/*
 * Gives an enemy its senses through a coroutine, started in Start, that rescans every 0.7 s. Each
 * scan can wake the enemy when the player moves nearby and switch its MineBotAI between chasing
 * the player and returning to its patrol route. It also spreads the alert to nearby enemies and
 * hands visible non-enemy targets to EnemyAttack. State is shared through statics and through
 * EnemySeesThePlayerStatic, which other enemies' scans and MineBotAI also set.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class FieldOfView : MonoBehaviour
{
	public bool MeleeSoldier;

	[HideInInspector]
	public bool EnemySeesThePlayerStatic ;

	public	AudioClip[] DieSound;

	public	GameObject PlayerRef;
	/// <summary>
	/// viewAngle is the full cone width; a target counts as in view within half of it either side
	/// of forward, so 90 means 45° each way.
	/// </summary>
	[Range(0, 360)]	// Our Enemy Can See Within 360 Range...
	public	float viewAngle;
	[HideInInspector]
	public	bool RunScript = true;
	public LayerMask targetMask;
	public LayerMask obstacleMask;
	public LayerMask EnemyMask;

	bool Player_Sees_The_Enemy;
	bool Enemy_Sees_The_Player;

	public static bool Enemy_Is_In_Range_Of_Player = false;
	Transform target;

	/// <summary>
	/// Static and overwritten by every FieldOfView's Awake, so the value kept is the PlayerRef of
	/// the last enemy to wake; MineBotAI reads it too.
	/// </summary>
	public static Transform PlayerAddress;
	[HideInInspector]
	public bool DisableLookingAtDeadEnemy;
	[HideInInspector]
	public GameObject WhichEnemyIsDied;
	[HideInInspector]
	public GameObject SwordsEnemyTarget;

	float viewRadius = 10f;


	[HideInInspector]
	public	List<Transform>	visibleTargets = new List<Transform> ();
	float RangeToGoTowardPlayer = 40f;
	[HideInInspector]
	public List<Transform> DiedEnemyTowardWhichEnemyMovesList = new List<Transform>();

	public	bool GoTowardsOriginalPosition ;
	[HideInInspector]
	public	bool GoTowardsPlayer = true;
	Vector3 targetDirection ;
	Quaternion targetRotation ;

	PlayerHealth playerHealth;
	int BulletHitCounter;
	int HowManyBulletsDamagePlayer;
	public  Transform bulletSpawnPoint;
	public	AudioClip ShotSound;
	public	GameObject MainObjective;

	private void Awake()
	{
		Enemy_Is_In_Range_Of_Player = false;
		PlayerAddress = PlayerRef.transform;

	}
	void Start()
	{
		playerHealth = PlayerRef.GetComponent <PlayerHealth>();
		StartCoroutine ("FindTargetsWithDelay", 0.7f);

	}

	void FixedUpdate()
	{

	}

	public void Being_Strangled()
	{
		GetComponentInChildren<Animation> ().Play ("being_strangled");

	}
	IEnumerator FindTargetsWithDelay(float delay){
		while (true) {
			yield return new WaitForSeconds (delay);
			FindVisibleTargets ();
		}
	}

	void FindVisibleTargets()
	{

		// Making him to wake up if player comes in range
		if ( Vector3.Distance(transform.position ,PlayerAddress.transform.position ) <= 20f &&
			InputHandler.Instance.WalkOrRun ==0.5f )
		{
			// Waking needs the player within 20 units, WalkOrRun exactly 0.5 and a nonzero
			// movement axis, so a player standing still in range does not wake the enemy.
			if (CnControls.CnInputManager.GetAxis ("Horizontal") != 0 || CnControls.CnInputManager.GetAxis ("Vertical") != 0)
			{
				EnemySeesThePlayerStatic 		= true;
				if ( GetComponent <MineBotAI> () != null )
				{
					GetComponent <MineBotAI> ().enabled = true;
					GetComponent <MineBotAI> ().canMove= true;
				}
			}
		}

		// This applies only to enemies with a MineBotAI not set to NotFollow. With GoTowardsPlayer
		// false the enemy chases while the player is within 40 units. Beyond that, if it has a
		// patrol route, it drops the alert and switches to returning.
		if (EnemySeesThePlayerStatic && GetComponent <MineBotAI> () !=null && !GetComponent<MineBotAI>().NotFollow)
		{
			if(GoTowardsPlayer == false)
			{
				if ( Vector3.Distance(transform.position ,PlayerAddress.transform.position ) <= RangeToGoTowardPlayer )
				{
					GetComponent <MineBotAI> ().enabled = true;
					GetComponent <MineBotAI> ().canMove= true;
				}
				else
				{
					// Make this statement si that if no path exists
					if (GetComponent <PathFollow>().PathFolder != null)
					{
						EnemySeesThePlayerStatic		= false;
						GoTowardsOriginalPosition		= true;
						GoTowardsPlayer					= true;
					}

				}
			}
			else
			if(GoTowardsOriginalPosition == true)
			{
				GetComponent <MineBotAI> ().target = GetComponent <PathFollow>().PathFolder.transform.transform;
				GetComponent <MineBotAI> ().canMove=true;
				float DistanceFromOriginalPosition = Vector3.Distance(GetComponent <PathFollow>().PathFolder.transform.position ,transform.position );
				// Within 2 units of the route's root, control goes back to PathFollow at waypoint
				// 1, the first child point, and the alert is cleared.
				if ( DistanceFromOriginalPosition < 2f )
				{
					GoTowardsOriginalPosition= false;
					GetComponent <MineBotAI> ().canMove = false;
					GetComponent <MineBotAI> ().enabled = false;
					GetComponent <PathFollow>().enabled = true;
					GetComponent <PathFollow>().currentPoint = 1;
					EnemySeesThePlayerStatic		= false;

					if( MeleeSoldier  && GetComponentInChildren<Animation>()!=null)
					{
						GetComponentInChildren<Animation> ().CrossFade ("mixamo.com");
					}
				}else
				{
					GetComponent <MineBotAI> ().enabled = true;
					GetComponent <MineBotAI> ().canMove= true;

				}

			}
		}



		visibleTargets.Clear ();
		// Getting all Array of colliders of objtcts of the layermask
		Collider[] targetsInViewRadius = Physics.OverlapSphere (transform.position, viewRadius, targetMask);
		for (int i = 0; i < targetsInViewRadius.Length; i++) 
		{
			// A layer 9 target with its own FieldOfView is treated as another enemy. If this enemy
			// already sees the player, that one is marked as seeing the player too, its patrol
			// stops and its MineBotAI is enabled, so alerts chain outward scan by scan.
			target 					= targetsInViewRadius[i].transform;
			// If the object selected is of the other enemies of layer 9...Then see what to do
			if ( target.transform.gameObject.layer == 9   )
			{
				// First See if this enemy sees the player or not
				if ( GetComponent<FieldOfView> ().EnemySeesThePlayerStatic  && target.GetComponent <FieldOfView>() != null){
					if (GetComponent <MineBotAI>()!=null) {
						GetComponent <MineBotAI> ().target = PlayerRef.transform;
					}
		

					// Making the Enemy to search the player

					target.GetComponent <FieldOfView>().EnemySeesThePlayerStatic  	= true;
					if(target.GetComponent<PathFollow>())
					{
						target.GetComponent<PathFollow>().enabled = false;
					}
					if(GetComponent <MineBotAI>()!=null && target.GetComponent <MineBotAI>()!= null)
					{
						target.GetComponent <MineBotAI>().enabled = true;
					}
				}
			}
			Vector3 dirToTarget 	= (target.position - transform.position).normalized;

			// With viewAngle 120, a target 50° off forward passes this test and one 70° off fails.
			if (Vector3.Angle (transform.forward, dirToTarget) < viewAngle/2) { 
				float dstToTarget 	= Vector3.Distance (transform.position, target.position);


				// Sight holds when no obstacle in obstacleMask lies between the enemy and the target.
				if (!Physics.Raycast(transform.position,dirToTarget,dstToTarget,obstacleMask) )
				{
					// Only non-enemy targets are attacked. When PlayerPrefs LevelSelected is 9 the
					// alarm also sounds on every scan that sees the target.
					if ( target.gameObject.layer !=9 )
					{


						if (PlayerPrefs.GetInt ("LevelSelected") == 9) {
							AlarmScript.Instance.Alarm();
						}
						GetComponent <EnemyAttack>().target = target.gameObject;
						GetComponent <EnemyAttack>().Attack = true;

						GetComponent <EnemyAttack>().dstToTarget = dstToTarget;

					}

				}

			}


		}//ENDING OF LOOP

	}


	/// <summary>
	/// Turns a yaw angle into a horizontal unit vector, with 0° along +z and 90° along +x. A local
	/// angle is first offset by this object's yaw, so local 30° at yaw 60° gives (1, 0, 0).
	/// </summary>
	Vector3 DirFromAngle(float angleInDegrees ,bool angleIsGlobal)
	{

		if ( !angleIsGlobal)
		{
			angleInDegrees += transform.eulerAngles.y;
		}
		return new Vector3 (Mathf.Sin (angleInDegrees * Mathf.Deg2Rad) , 0 , 
			Mathf.Cos (angleInDegrees * Mathf.Deg2Rad));
	}

}
