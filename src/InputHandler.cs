/*
 * Turns UI presses and keys into attacks and switches between walking and running speed. For sword
 * or melee, Attack sets the shared attack flag. For WeaponType 2 it throws a blade through
 * HandleAttack, at most once per second. It also holds the AgainAttack animator flag true until
 * one second after the last call. RunWalk swaps two speeds and button sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputHandler : MonoBehaviour {

	public GameObject Sword;

	AnimationController animationController;

	public static InputHandler Instance;
	public Sprite WalkTexture;
	public Sprite RunTexture;
	public GameObject WalkAndRunObj;
	/// <summary>
	/// Only 0.5 (walk) and 1.0 (run) are ever assigned, so the exact comparison in RunWalk is
	/// reliable.
	/// </summary>
	[HideInInspector] public float WalkOrRun =0.5f;
	/// <summary>
	/// Cleared on each throw and set back 1 s later by TrueBladeThrow, which limits throws to one
	/// per second.
	/// </summary>
	bool BladeThrow = true;
	// Use this for initialization
	void Start () {

		Instance = this;
		animationController = GetComponent<AnimationController>();
	}
	public void Attack(){

		// A press during an attack requests a follow-up attack through AgainAttack.
		if (StateManager.Instance.Attack && !StateManager.Instance.ChangeWeapon && !animationController.anim.GetBool ("AgainAttack")) {
			
			animationController.anim.SetBool ("AgainAttack", true);
		}

		if (!StateManager.Instance.ChangeWeapon) {
			
			if(AnimationController.Instance.anim.GetInteger ("WeaponType") ==1)
			{
				
				StateManager.Instance.Attack = true;

			}
			else if(AnimationController.Instance.anim.GetInteger ("WeaponType") ==0)
			{
				StateManager.Instance.Attack = true;
			}
			else if(AnimationController.Instance.anim.GetInteger ("WeaponType") ==2)
			{
				
				if (BladeThrow) {
					BladeThrow = false;
					Invoke ("TrueBladeThrow",1f);
					HandleAttack.Instance.ThrowBlade ();
				}
			}
			}
			

		// Restarting the timer keeps AgainAttack true until 1 s after the most recent press.
		// Holding F calls this every frame, so the flag stays true while the key is held.
		CancelInvoke ("FalseAgainAttack");
		Invoke ("FalseAgainAttack", 1f);
	}
	void TrueBladeThrow(){ BladeThrow = true; }
	void FalseAgainAttack(){ AnimationController.Instance.anim.SetBool ("AgainAttack", false);   }

	public void RunWalk()
	{ 


		if (WalkOrRun == 0.5f) {
			WalkOrRun = 1.0f;
			RTSControl.Instance.MovementSpeed = 8.0f;
			WalkAndRunObj.GetComponent <Image> ().sprite = RunTexture;

		} else {
			
			RTSControl.Instance.MovementSpeed = 5.0f;

			WalkOrRun = 0.5f;
			WalkAndRunObj.GetComponent <Image> ().sprite = WalkTexture;
		}

	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKey (KeyCode.F)) {
			
			Attack ();

		}
		if (Input.GetKey (KeyCode.J)) {
			
			animationController.anim.Play ("Climb");

		}
		if (Input.GetKeyDown (KeyCode.Q)) {

			animationController.anim.Play ("Stabbing");

		}
	}
	void ActiveSword(){Sword.gameObject.SetActive (true);}
	void DeactiveSword(){Sword.gameObject.SetActive (false);}
}
