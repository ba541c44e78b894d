using UnityEngine;

/// <summary>
/// Drives the enemy's NavMeshAgent toward target and picks run or idle clips for melee and ranged
/// enemies.
/// </summary>
public class MineBotAI : MonoBehaviour {


	public bool NotFollow;

	public GameObject endOfPathEffect;    //The effect generated when end of path is reached

	public bool canMove;
	public bool RunUpdate 					= true;
	public Transform target;                //The target the enemy will go for, e.g the player

	private Animation anim;

	public float speed;                 //The movement speed of the enemy

	private UnityEngine.AI.NavMeshAgent mNavMeshAgent;

	public float sleepVelocity = 0.4F;  //The velocity at which the enemy considers itself to have stopped
	public float animationSpeed = 0.2F; //The speed at which the enemies animations should play

	private bool MeeleSoldier;

	private bool OnlyOnceAnim = true;

	//Node traversal variables
	protected Vector3 lastTarget;

	public void Start () {
		MeeleSoldier 	= GetComponent <EnemyAttack> ().MeleeSoldier;
		mNavMeshAgent = GetComponent <UnityEngine.AI.NavMeshAgent> ();
		// Autobraking is off so the agent keeps full speed through repeated SetDestination calls.
		mNavMeshAgent.autoBraking = false;
		speed = mNavMeshAgent.speed;
		if ( GetComponentInChildren <Animation>() != null )
		{
			anim = GetComponentInChildren <Animation> ();
		}

	}

	protected void Update () {

		// When the player is on layer 0 this component destroys itself, so the enemy stops chasing
		// for good.
		if ( RunUpdate && 	FieldOfView.PlayerAddress.gameObject.layer !=0 )
		{

			if (NotFollow == false && canMove == true) {
				mNavMeshAgent.enabled = true;

				mNavMeshAgent.Resume ();

				OnlyOnceAnim = true;

				//Set the speed of the character
				mNavMeshAgent.speed = speed;


				//Moves the character to the target
				if (GetComponent <FieldOfView> ().PlayerRef.GetComponent <StateManager> ().Swim != true) {
					mNavMeshAgent.SetDestination (target.transform.position);
					if (MeeleSoldier) {
						anim.Play ("great_sword_run_inPlace");
					} else {
						anim.transform.localPosition = new Vector3 (anim.transform.localPosition.x, -0.183f, anim.transform.localPosition.z);
						anim.Play ("standing_run_forward_inPlace");
					}
				} else {
					mNavMeshAgent.Stop ();
					mNavMeshAgent.speed = 0;
					if (MeeleSoldier) {
						anim.Play ("unarmed_idle");
					} else {
						anim.transform.localPosition = new Vector3 (anim.transform.localPosition.x, -0.6285659F, anim.transform.localPosition.z);
						anim.Play ("standing_idle_01");
					}
				}



			} else {
				mNavMeshAgent.enabled = true;
				mNavMeshAgent.Stop ();
				mNavMeshAgent.speed = 0;
				// A stopped enemy stays flagged as alerted, so FieldOfView keeps running its chase
				// and return logic.
				GetComponent <FieldOfView>().EnemySeesThePlayerStatic = true;
			}
		}else
		{
			if (anim) {
				anim.Stop ();
				anim.Play ();
			}
			Destroy (GetComponent <MineBotAI> ());

		}
	}

	void FiringAnimation(){
		anim.Play ("standing_melee_attack_horizontal");
	}
}
