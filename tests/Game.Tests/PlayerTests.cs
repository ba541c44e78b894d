/*
 * Exercises the player's movement, animator flags, weapons, combat, stealth kills, vaulting and
 * death in a built level under simulated time. Each test builds a fresh level, drives it by
 * setting input axes, pressing keys or calling handlers and animator behaviours directly, advances
 * time with Run, and then asserts positions, animator parameters, UI state, logged sounds and
 * which components remain on enemies. The State and Anim properties read from the current level,
 * so they are valid only after l is assigned. Delays are checked by bracketing: one Run just short
 * of the expected time and one just past it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class PlayerTests : GameTest
{
	/// <summary>
	/// The current level, assigned by every test; J8 assigns it twice because it unloads and
	/// rebuilds.
	/// </summary>
	Level l;
	/// <summary>
	/// Looked up on each access, so after a rebuild it reads the new player's StateManager.
	/// </summary>
	StateManager State => l.Player.GetComponent<StateManager>();
	Animator Anim => l.Animator;

	/// <summary>
	/// Runs 0.1 s after building so the player settles before input is applied; J8 calls
	/// Level.Build itself because its wall must exist before any time passes.
	/// </summary>
	Level Start()
	{
		l = Level.Build();
		Run(0.1f);
		return l;
	}

	/// <summary>
	/// Enemy health is read from the health bar's fill fraction, so each hit shows as a fixed drop
	/// in that value.
	/// </summary>
	static float Health(GameObject enemy) => enemy.GetComponent<EnemyHealth>().HealthBar.fillAmount;

	[Fact]
	public void J2_MovesCameraRelativeFacesTheMoveAndStaysOnTheGround()
	{
		Start();
		// Half a second of full forward input must move the player over 4 units along +z, with x
		// staying within 0.01 of 0 and y within 0.01 of 0.5.
		Engine.SetAxis("Vertical", 1);
		Run(0.5f);
		Vector3 p = l.Player.transform.position;
		Assert.True(p.z > 4 && System.Math.Abs(p.x) < 0.01f && System.Math.Abs(p.y - 0.5f) < 0.01f, p.ToString());
		// Assert.Equal compares the vectors component by component, so the player must face
		// straight along +z.
		Assert.Equal(new Vector3(0, 0, 1), l.Player.transform.forward);
		Assert.False(State.Idle);
		Assert.True(Logged("Play footstep1"));

		// a pad turn of 900 is a 90 degree yaw: forward on the stick is now +x
		Engine.SetAxis("HorizontalPad", 900);
		// The turn is held for a single short step and then zeroed, so the yaw stops after that
		// one turn before the player moves on.
		Run(0.02f);
		Engine.SetAxis("HorizontalPad", 0);
		Run(0.5f);
		// The same forward input now moves the player along +x, which shows that movement follows
		// the camera.
		Assert.True(l.Player.transform.position.x > 4);
		Engine.SetAxis("Vertical", 0);
		Run(0.1f);
		// Releasing the stick must return the player to Idle within 0.1 s.
		Assert.True(State.Idle);
	}

	[Fact]
	public void J2_SwimFollowsTheLastTouchedLayerAndAnEnemyIsPushed()
	{
		Start();
		GameObject ground = Engine.Scene().First(g => g.name == "Ground");
		// Only the ground's layer changes, not the player's position, so entering and leaving Swim
		// depends on the layer of the surface touched.
		ground.layer = 4;
		Run(0.5f);
		Assert.True(State.Swim);
		// Animator layer 2 must have faded in above 0.3 within the half second.
		Assert.True(l.Animator.GetLayerWeight(2) > 0.3f);
		ground.layer = 0;
		Run(0.1f);
		Assert.False(State.Swim);

		// An enemy 0.9 ahead with its own CharacterController blocks the player's path; 0.1 s of
		// forward input must push it past its starting z.
		GameObject pushed = Level.Obj("Enemy", null, 0, 0.5f, 0.9f);
		pushed.AddComponent<CharacterController>();
		Engine.SetAxis("Vertical", 1);
		Run(0.1f);
		Assert.True(pushed.transform.position.z > 0.9f);
	}

	[Fact]
	public void J2_RunWalkTogglesSpeedAndSprite()
	{
		Start();
		InputHandler input = l.Player.GetComponent<InputHandler>();
		// RunWalk toggles. The first call switches to run with a blend of 1 and speed 8, the
		// second returns to walk with 0.5 and 5, and the button sprite follows each time.
		input.RunWalk();
		Assert.Equal(1f, input.WalkOrRun);
		Assert.Equal(8f, RTSControl.Instance.MovementSpeed);
		Assert.Same(input.RunTexture, input.WalkAndRunObj.GetComponent<UnityEngine.UI.Image>().sprite);
		input.RunWalk();
		Assert.Equal(0.5f, input.WalkOrRun);
		Assert.Equal(5f, RTSControl.Instance.MovementSpeed);
		Assert.Same(input.WalkTexture, input.WalkAndRunObj.GetComponent<UnityEngine.UI.Image>().sprite);
	}

	[Fact]
	public void J3_AnimatorFollowsTheStates()
	{
		Start();
		// Right after start the player is grounded and not running.
		Assert.True(Anim.GetBool("OnGround"));
		Assert.False(Anim.GetBool("Run"));
		Engine.SetAxis("Vertical", 1);
		Run(1);
		Assert.True(Anim.GetBool("Run"));
		// After 1 s of running, the Idle float sits at 0.5 to two decimals, and 1 s of rest brings
		// it back to 0.
		Assert.Equal(0.5f, Anim.GetFloat("Idle"), 2);
		Engine.SetAxis("Vertical", 0);
		Run(1);
		Assert.Equal(0f, Anim.GetFloat("Idle"), 2);

		// The Attack flag must reach the animator within one 0.04 s step, raising Attack and
		// ExitLocomotion and giving layer 1 full weight.
		State.Attack = true;
		Run(0.04f);
		Assert.True(Anim.GetBool("Attack") && Anim.GetBool("ExitLocomotion"));
		Assert.Equal(1f, Anim.GetLayerWeight(1));

		// Moving the player 50 units up leaves no ground below it, so the grounded flags drop and
		// layer 0 switches to falling_idle.
		l.Player.transform.position = new Vector3(0, 50, 0);
		Run(0.04f);
		Assert.False(Anim.GetBool("OnGround"));
		Assert.False(State.PlayerOnGround);
		Assert.True(Anim.GetCurrentAnimatorStateInfo(0).IsName("falling_idle"));
	}

	[Fact]
	public void J3_StateBehavioursSetTheirFlags()
	{
		Start();
		// A default state info is enough here; the checks depend only on the animator and layer
		// index passed in.
		var info = new AnimatorStateInfo();
		// Entering the attack while Idle marks the swing as an idle attack and starts the sword
		// trail.
		State.Idle = true;
		new AttackAnimation().OnStateEnter(Anim, info, 1);
		Assert.True(State.IdleAttack);
		Assert.True(TrailObj.Instance.trail.Emit);
		Anim.SetBool("AgainAttack", true);
		// With AgainAttack set, the exit is treated as a chained swing, and the attack flags and
		// trail are cleared. Without AgainAttack, the next exit clears IdleAttack as well.
		new AttackAnimation().OnStateExit(Anim, info, 1);
		Assert.True(State.IdleAttack); // a chained swing keeps it
		Assert.False(TrailObj.Instance.trail.Emit);
		Assert.False(State.Attack || Anim.GetBool("Attack") || Anim.GetBool("ExitLocomotion"));
		Anim.SetBool("AgainAttack", false);
		new AttackAnimation().OnStateExit(Anim, info, 1);
		Assert.False(State.IdleAttack);
		var swings = new System.Collections.Generic.HashSet<int>(); // each swing picks one of the four
		// The fixed seed makes the 40 exits repeatable, and across them all four SwordAnim values
		// from 0 to 3 must appear.
		Random.InitState(1);
		for (int i = 0; i < 40; i++)
		{
			new AttackAnimation().OnStateExit(Anim, info, 1);
			swings.Add(Anim.GetInteger("SwordAnim"));
		}
		Assert.Equal(new[] { 0, 1, 2, 3 }, swings.OrderBy(s => s));

		// Each remaining behaviour is checked for the one flag it sets or clears; OnGround's exit
		// also clears ExitLocomotion, and ActiveRTSScript's exit turns RTSControl back on.
		new BladeThrowAnimation().OnStateEnter(Anim, info, 0);
		Assert.True(State.Idle);
		new BladeThrowAnimation().OnStateExit(Anim, info, 0);
		Assert.False(State.Idle);
		State.IdleAttack = true;
		new FalseIdleAttack().OnStateEnter(Anim, info, 0);
		Assert.False(State.IdleAttack);
		new NotOnGround().OnStateEnter(Anim, info, 0);
		Assert.False(State.PlayerOnGround);
		Anim.SetBool("ExitLocomotion", true);
		new OnGround().OnStateExit(Anim, info, 0);
		Assert.True(State.PlayerOnGround);
		Assert.False(Anim.GetBool("ExitLocomotion"));
		RTSControl.Instance.enabled = false;
		new ActiveRTSScript().OnStateExit(Anim, info, 0);
		Assert.True(RTSControl.Instance.enabled);
	}

	[Fact]
	public void J4_WeaponChangeSetsAndClearsTheSwitch()
	{
		Start();
		WeaponManager weapons = l.Player.GetComponent<WeaponManager>();
		weapons.ChangeWeapon(2);
		weapons.ChangeWeapon(1); // ignored while switching
		Assert.True(State.ChangeWeapon);
		// WeaponType still holds the first request, 2, which shows that the second was dropped.
		Assert.Equal(2, Anim.GetInteger("WeaponType"));
		Assert.True(Anim.GetBool("ChangeWeapon"));
		// Entering the change animation consumes the ChangeWeapon flag and hides the sword for
		// weapon 2; one step later the state flag clears.
		new ChangeWeaponAnimation().OnStateEnter(Anim, new AnimatorStateInfo(), 0);
		Assert.False(Anim.GetBool("ChangeWeapon"));
		Assert.False(l.Sword.activeSelf);
		Run(0.02f);
		Assert.False(State.ChangeWeapon);

		// Switching back to weapon 1 keeps the sword hidden while the change plays and shows it
		// only on exit.
		weapons.ChangeWeapon(1);
		new ChangeWeaponAnimation().OnStateEnter(Anim, new AnimatorStateInfo(), 0);
		Assert.False(l.Sword.activeSelf);
		new ChangeWeaponAnimation().OnStateExit(Anim, new AnimatorStateInfo(), 0);
		Assert.True(l.Sword.activeSelf);
	}

	[Fact]
	public void J5_SwordSwingDamagesAlertsAndKillsTheEnemy()
	{
		Start();
		// The archer stands 1.5 ahead, within reach of a swing, and gets the three death clips so
		// the one that plays can be checked later.
		GameObject archer = Place(l.Archer, 0, 1.5f);
		string[] deaths = { "death_from_the_back", "falling_back_death", "standing_death_left_02" };
		Clips(archer, deaths);
		InputHandler.Instance.Attack();
		Run(0.02f);
		// A single swing takes 0.1 and must also alert the archer: its sight flag is set, its AI
		// is enabled and blood is spawned.
		Assert.Equal(0.9f, Health(archer), 3);
		Assert.True(archer.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);
		Assert.True(archer.GetComponent<MineBotAI>().enabled);
		Assert.Contains(Engine.Scene().ToList(), g => g.name == "Blood");
		// At 0.32 s after the first hit nothing more has landed; by 0.52 s a second hit has taken
		// the archer to 0.8.
		Run(0.3f);
		Assert.Equal(0.9f, Health(archer), 3); // the 0.4 s window
		Run(0.2f);
		Assert.Equal(0.8f, Health(archer), 3);

		// Attacking during a swing queues a chained swing through AgainAttack, which is cleared
		// again within 1.1 s.
		InputHandler.Instance.Attack();
		Assert.True(Anim.GetBool("AgainAttack"));
		Run(1.1f);
		Assert.False(Anim.GetBool("AgainAttack"));

		// Health is set below one sword hit so the next hit kills. The archer is also added to the
		// stealth list so the test can check that death removes it there.
		archer.GetComponent<EnemyHealth>().HealthBar.fillAmount = 0.05f;
		StealthKill.Instance.EnemyStealthTarget.Add(archer);
		Run(0.5f);
		// The counter falls from 2 to 1; the J7 tests only reach 0 after killing both the archer
		// and the swordsman.
		Assert.Equal(1, EnemyCount.Instance.Counter);
		Assert.Null(archer.GetComponent<bl_MiniMapItem>());
		Assert.Contains(deaths, c => archer.GetComponentInChildren<Animation>().IsPlaying(c));
		Assert.True(Logged("PlayOneShot die"));
		// Death removes each component listed here and the EnemyBack child, but only disables the
		// NavMeshAgent rather than removing it.
		foreach (System.Type t in new[] { typeof(MineBotAI), typeof(FieldOfView), typeof(CapsuleCollider), typeof(PathFollow), typeof(EnemyHealth), typeof(EnemyAttack) })
			Assert.Null(archer.GetComponent(t));
		Assert.Null(archer.GetComponentInChildren<EnemyBack>());
		Assert.False(archer.GetComponent<NavMeshAgent>().enabled);
		Assert.Empty(StealthKill.Instance.EnemyStealthTarget);
		Assert.DoesNotContain(archer, CloserEnemy.Instance.CloserEnemies);
	}

	[Fact]
	public void J5_DamageByWeaponAndBossAndTheBossKillCompletesTheLevel()
	{
		Start();
		GameObject archer = Place(l.Archer, 0, 1.5f);
		EnemyHealth health = archer.GetComponent<EnemyHealth>();
		HandleAttack attack = l.Player.GetComponent<HandleAttack>();
		// Hit turns CanTakeDamage back on so the hit window can't block consecutive calls, then
		// checks the drop in fill for the given WeaponType.
		void Hit(int weapon, float expectedLoss)
		{
			health.CanTakeDamage = true;
			float before = health.HealthBar.fillAmount;
			Anim.SetInteger("WeaponType", weapon);
			attack.LaunchAttack(attack.attackHitBoxes[0]);
			Assert.Equal(expectedLoss, before - health.HealthBar.fillAmount, 3);
		}
		// On a normal enemy, weapon 1 takes 0.4 and weapon 0 takes 0.1. On a boss they take 0.1
		// and 0.05, a quarter and a half of the normal amounts.
		Hit(1, 0.4f);
		Hit(0, 0.1f);
		health.BOSS = true;
		Hit(1, 0.1f);
		Hit(0, 0.05f);
		// From 0.05, a boss hit of 0.05 reaches zero, and the complete panel must appear between
		// 0.9 and 1.1 s later.
		health.HealthBar.fillAmount = 0.05f;
		Hit(0, 0.05f);
		Run(0.9f);
		Assert.False(l.CompletePanel.activeSelf);
		Run(0.2f);
		Assert.True(l.CompletePanel.activeSelf);
	}

	[Fact]
	public void J5_PlayerTurnsTowardTheNearestEnemy()
	{
		Start();
		// The archer at 1.5 on +x is nearer than the swordsman at 4, so the swing must turn the
		// player to within a degree of +x.
		Place(l.Archer, 1.5f, 0);
		Place(l.Swordsman, 4, 0);
		Run(0.04f);
		InputHandler.Instance.Attack();
		Run(0.02f);
		Assert.True(Vector3.Angle(l.Player.transform.forward, Vector3.right) < 1);
	}

	[Fact]
	public void J6_StarThrowFliesHitsAndKills()
	{
		Start();
		GameObject archer = Place(l.Archer, 0, 6);
		// WeaponType 2 selects the star throw. Only one star is spent, so the counter reads 4.
		Anim.SetInteger("WeaponType", 2);
		InputHandler.Instance.Attack();
		InputHandler.Instance.Attack(); // one throw a second
		Assert.Equal("4", l.Stars.text);
		// The star must appear between 0.3 and 0.42 s after the throw, spin its child while flying
		// and take 0.3 off the archer 6 units ahead.
		Run(0.3f);
		Assert.DoesNotContain(Engine.Scene().ToList(), g => g.name == "NinjaBlade");
		Run(0.12f);
		GameObject star = Engine.Scene().Single(g => g.name == "NinjaBlade");
		Quaternion spin = star.transform.GetChild(0).rotation;
		Run(0.5f);
		Assert.Equal(0.7f, Health(archer), 3);
		Assert.NotEqual(spin, star.transform.GetChild(0).rotation);
		Assert.True(Logged("PlayOneShot ninjastar"));

		// At 0.2 health one more star kills the archer; waiting 1 s first lets the next throw
		// through.
		archer.GetComponent<EnemyHealth>().HealthBar.fillAmount = 0.2f;
		Run(1);
		InputHandler.Instance.Attack();
		Run(1);
		Assert.Equal(1, EnemyCount.Instance.Counter);
		Assert.Null(archer.GetComponent<FieldOfView>());
	}

	[Fact]
	public void J6_MissedStarIsGoneAfterSixSecondsAndNoStarsMeansAnAdRefill()
	{
		Start();
		Anim.SetInteger("WeaponType", 2);
		// A star that hits nothing must still exist at 5.5 s and be gone by 6.5 s.
		InputHandler.Instance.Attack();
		Run(5.5f);
		Assert.Contains(Engine.Scene().ToList(), g => g.name == "NinjaBlade");
		Run(1);
		Assert.DoesNotContain(Engine.Scene().ToList(), g => g.name == "NinjaBlade");

		// With the counter at 0, the throw shows the ad button instead, and about 3 s later the
		// counter is refilled to 10 and the button hidden.
		l.Stars.text = "0";
		InputHandler.Instance.Attack();
		Assert.True(l.WatchAdButton.activeSelf);
		Run(3.1f);
		Assert.Equal("10", l.Stars.text);
		Assert.False(l.WatchAdButton.activeSelf);
	}

	/// <summary>Stands the enemy 3.5 ahead of the player, its back turned, and starts the kill with Space.</summary>
	GameObject StealthKillBySpace(GameObject enemy)
	{
		// The placement is relative to the player's current position, so a second kill in the same
		// run still puts the enemy 3.5 ahead.
		Vector3 p = l.Player.transform.position;
		Place(enemy, p.x, p.z + 3.5f);
		Clips(enemy, "death_from_the_back");
		// The 0.1 s step lets the enemy's back be detected and the stealth button appear before
		// Space is pressed.
		Run(0.1f);
		Assert.True(l.StealthButton.activeSelf);
		Engine.Press(KeyCode.Space);
		Run(0.02f);
		Engine.Release(KeyCode.Space);
		Assert.True(StealthKill.Instance.Stealthkill);
		// Within 0.5 s the player must have started Stabbing and walked to within 3 units; 2.5 s
		// more finishes the kill and puts the enemy on layer 16.
		Run(0.5f);
		Assert.True(Anim.GetCurrentAnimatorStateInfo(0).IsName("Stabbing"));
		Assert.True(Vector3.Distance(l.Player.transform.position, enemy.transform.position) < 3);
		Run(2.5f);
		Assert.Equal(16, enemy.layer);
		return enemy;
	}

	[Fact]
	public void J7_StealthKillFromBehindWalksUpAndKillsTwiceInARun()
	{
		Start();
		GameObject archer = StealthKillBySpace(l.Archer);
		Assert.Equal(1, EnemyCount.Instance.Counter);
		Assert.True(archer.GetComponentInChildren<Animation>().IsPlaying("death_from_the_back"));
		Assert.Null(archer.GetComponent<bl_MiniMapItem>());
		Assert.Null(archer.GetComponent<FieldOfView>());
		Assert.Null(archer.GetComponent<EnemyHealth>());
		Assert.DoesNotContain(archer, CloserEnemy.Instance.CloserEnemies);
		Assert.True(Logged("PlayOneShot die"));

		Run(1); // the stab started once, so nothing of the first kill is left to stop the second
		// InputHandling must be off before the second kill can start.
		Assert.False(StealthKill.Instance.InputHandling);
		StealthKillBySpace(l.Swordsman);
		Assert.Equal(0, EnemyCount.Instance.Counter);
	}

	[Fact]
	public void J7_StealthNeedsTheBackAndTheSightAndCanBeCancelled()
	{
		Start();
		GameObject archer = Place(l.Archer, 0, 3.5f);
		l.Player.transform.rotation = Quaternion.Euler(0, 90, 0); // enemy outside the 30 degree sight
		Run(0.1f);
		// With the enemy outside the sight, no target is picked.
		Assert.Null(StealthKill.Instance.EnemyPosition);

		Place(archer, 0, 1.5f, 180); // facing the player, its back still inside the trigger
		l.Player.transform.rotation = Quaternion.identity;
		Run(0.1f);
		// A facing enemy is still registered as the target, but the stealth button stays hidden.
		Assert.Same(archer.GetComponentInChildren<EnemyBack>().gameObject, StealthKill.Instance.EnemyPosition);
		Assert.False(l.StealthButton.activeSelf);

		Place(archer, 0, 3.5f); // turned away, the back at the same place
		Run(0.1f);
		Assert.True(l.StealthButton.activeSelf);
		// PlayerToEnemyRaycast starts the kill just as Space does; after a cancel, a 0.2 s strafe
		// must move x by more than 1 and leave z unchanged.
		StealthKill.Instance.PlayerToEnemyRaycast();
		Run(0.06f);
		StealthKill.Instance.DeactiveStealth(); // during the approach: the stick has the player again
		Assert.False(StealthKill.Instance.Stealthkill || StealthKill.Instance.InputHandling);
		Vector3 p = l.Player.transform.position;
		Engine.SetAxis("Horizontal", -1);
		Run(0.2f);
		Engine.SetAxis("Horizontal", 0);
		Assert.True(l.Player.transform.position.x < p.x - 1);
		Assert.Equal(p.z, l.Player.transform.position.z, 3);

		l.Player.transform.position = p;
		l.Player.transform.rotation = Quaternion.identity;
		Run(0.1f);
		StealthKill.Instance.PlayerToEnemyRaycast();
		Run(0.5f);
		StealthKill.Instance.DeactiveStealth(); // during the stab
		// A cancel after the stab has begun leaves the animator in Sword.
		Assert.True(Anim.GetCurrentAnimatorStateInfo(0).IsName("Sword"));
		Run(3);
		Assert.Equal(2, EnemyCount.Instance.Counter);
		Assert.Null(archer.GetComponent<FieldOfView>());
	}

	[Fact]
	public void J7_TargetLeavingDuringTheApproachOrTheStabEndsTheKill()
	{
		Start();
		GameObject archer = Place(l.Archer, 0, 3.5f);
		Run(0.1f);
		StealthKill.Instance.PlayerToEnemyRaycast();
		Run(0.06f);
		// Moving the archer 30 away takes its back out of the trigger, which ends the kill and
		// leaves the player's NavMeshAgent off.
		Place(archer, 0, 30); // its back leaves the trigger during the approach
		Run(0.1f);
		Assert.False(StealthKill.Instance.Stealthkill);
		Assert.False(l.Player.GetComponent<NavMeshAgent>().enabled);

		Place(archer, 0, l.Player.transform.position.z + 3.5f);
		Run(0.1f);
		Assert.Same(archer.GetComponentInChildren<EnemyBack>().gameObject, StealthKill.Instance.EnemyPosition);
		StealthKill.Instance.PlayerToEnemyRaycast();
		Run(0.5f);
		Assert.True(Anim.GetCurrentAnimatorStateInfo(0).IsName("Stabbing"));
		Place(archer, 0, 30); // and during the stab
		Run(3.6f);
		// The count stays at 2 and the archer keeps its EnemyHealth, so a stab whose target has
		// left does not kill.
		Assert.Equal(2, EnemyCount.Instance.Counter);
		Assert.NotNull(archer.GetComponent<EnemyHealth>());
		Assert.False(StealthKill.Instance.InputHandling);
	}

	/// <summary>
	/// Builds a wall 0.5 up at the given z with a box and a Vaulting whose curve rises from height
	/// 0.5 to 3 and comes back down while z runs from 0.5 to 3.5.
	/// </summary>
	GameObject Wall(float z)
	{
		GameObject wall = Level.Obj("Wall", null, 0, 0.5f, z);
		Level.Box<BoxCollider>(wall, true);
		Vaulting vault = wall.AddComponent<Vaulting>();
		vault.speedModifier = 1;
		vault.climpCurve = Level.Obj("Curve").AddComponent<BezierCurve>();
		vault.climpCurve.points = new[] { new Vector3(5, 0.5f, 0.5f), new Vector3(5, 3, 2), new Vector3(5, 0.5f, 3.5f) };
		return wall;
	}

	[Fact]
	public void J8_VaultFollowsTheCurveOnlyFromBehind()
	{
		// The wall stands 0.9 ahead before any time passes, so the first 0.1 s is enough to start
		// the vault.
		l = Level.Build();
		Wall(0.9f);
		Run(0.1f);
		Assert.True(State.Vault);
		Run(0.4f);
		Vector3 p = l.Player.transform.position;
		// Midway through, the player must be above 1 and past z 0.5 with x exactly 0.
		Assert.True(p.y > 1 && p.z > 0.5f && p.x == 0, p.ToString());
		// The vault is still running at 1.3 s and has ended by 2.3 s.
		Run(0.8f);
		Assert.True(State.Vault);
		Run(1);
		Assert.False(State.Vault);

		// A fresh level with the wall 0.9 behind the player must not start a vault.
		Engine.Unload();
		l = Level.Build();
		Wall(-0.9f);
		Run(0.5f);
		Assert.False(State.Vault);
	}

	[Fact]
	public void J9_DamageToZeroKillsThePlayerAndGameOverFollowsOneSecondLater()
	{
		Start();
		PlayerHealth health = l.Player.GetComponent<PlayerHealth>();
		// Each call takes 0.05 off the bar. Nineteen calls leave 0.05 with input still enabled,
		// and the twentieth kills the player.
		for (int i = 0; i < 19; i++) health.DamagePlayer();
		Assert.Equal(0.05f, l.Health.fillAmount, 4);
		Assert.True(l.Player.GetComponent<InputHandler>().enabled);

		health.DamagePlayer();
		// Death disables input, state and weapon handling, untags the player, moves it to layer 0
		// and plays Death.
		Assert.False(l.Player.GetComponent<InputHandler>().enabled || State.enabled || l.Player.GetComponent<WeaponManager>().enabled);
		Assert.Equal("Untagged", l.Player.tag);
		Assert.Equal(0, l.Player.layer);
		Assert.True(Anim.GetCurrentAnimatorStateInfo(0).IsName("Death"));
		// The game-over panel must appear between 0.9 and 1.1 s after death, with the audio muted.
		Run(0.9f);
		Assert.False(l.GameOverPanel.activeSelf);
		Run(0.2f);
		Assert.True(l.GameOverPanel.activeSelf);
		Assert.Equal(0, AudioListener.volume);
	}
}
