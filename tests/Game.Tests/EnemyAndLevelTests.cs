/*
 * Exercises enemy sight, chase and attack, patrols, level completion, objective markers, dialogues
 * and story scripts by building a level, stepping the engine in fixed frames and asserting on
 * scene state. Start writes the level number to PlayerPrefs, builds the level and keeps it in the
 * field l. The marker helpers (Marker, Enter, Leave, Civilian) and most asserts read that field,
 * so they need Start first. Dialogue assembles the objective dialogue that a test drives through
 * StatementTrigger and Next and checks with StatementStarted. Tests that need a second setup call
 * Engine.Unload and then Start again, which replaces l.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class EnemyAndLevelTests : GameTest
{
	/// <summary>
	/// The level built by the last Start, or set directly by the level-nine test; reset per setup
	/// by Engine.Unload plus Start.
	/// </summary>
	Level l;

	/// <summary>
	/// The pref is written before Level.Build so the scripts of the built level read the chosen
	/// number (Start(3) later records Level3Completed); Run(0.1f) is 5 frames of 0.02 s so their
	/// startup runs before the test moves anything.
	/// </summary>
	Level Start(int levelSelected = 0)
	{
		PlayerPrefs.SetInt("LevelSelected", levelSelected);
		l = Level.Build();
		Run(0.1f);
		return l;
	}

	/// <summary>
	/// Counts live objects named Arrow, so a fired arrow counts until it is removed, as after its
	/// hit.
	/// </summary>
	int Arrows => Engine.Scene().Count(g => g.name == "Arrow");

	[Fact]
	public void J10_WalkingWakesTheEnemyAlliesAreAlertedAndASeenTargetIsAttacked()
	{
		// The archer stands at z 15 facing +z; 40 frames of walking at axis -0.2 are enough for
		// both enemies to notice the player, yet only the archer starts its chase.
		Start();
		GameObject archer = Place(l.Archer, 0, 15);
		GameObject swordsman = Place(l.Swordsman, 3, 24); // in the archer's sight, out of the player's reach
		Engine.SetAxis("Horizontal", -0.2f); // walking left
		Run(0.8f);
		Engine.SetAxis("Horizontal", 0);
		Assert.True(archer.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);
		Assert.True(archer.GetComponent<MineBotAI>().enabled && archer.GetComponent<MineBotAI>().canMove);
		Assert.False(archer.GetComponent<EnemyAttack>().Attack); // the player is behind it, the ally is no target
		Assert.True(swordsman.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);
		Assert.False(swordsman.GetComponent<PathFollow>().enabled);

		// Turned by 180 degrees, the archer at z 8 faces the player; the 4 by 2 by 0.5 wall at z 4
		// on layer 10 lies between them and keeps it from attacking, and deactivating the wall
		// lets the attack start within 35 frames.
		Place(archer, l.Player.transform.position.x, 8, 180);
		GameObject wall = Level.Obj("Wall", null, l.Player.transform.position.x, 0.5f, 4);
		Level.Box<BoxCollider>(wall, false, 4, 2, 0.5f);
		wall.layer = 10;
		Run(0.7f);
		Assert.False(archer.GetComponent<EnemyAttack>().Attack);
		wall.SetActive(false);
		Run(0.7f);
		Assert.True(archer.GetComponent<EnemyAttack>().Attack);
		Assert.Same(l.Player, archer.GetComponent<EnemyAttack>().target);
	}

	[Fact]
	public void J10_ReturningHomeRestartsThePatrol()
	{
		Start();
		FieldOfView view = l.Archer.GetComponent<FieldOfView>();
		PathFollow path = l.Archer.GetComponent<PathFollow>();
		// This fakes a chase heading home: the patrol off at point 2 and both flags set, with the
		// archer 1.5 units off its path folder's position; within 0.7 s the patrol restarts, both
		// flags clear and MineBotAI turns off.
		path.enabled = false;
		path.currentPoint = 2;
		view.EnemySeesThePlayerStatic = view.GoTowardsOriginalPosition = true;
		l.Archer.transform.position = path.PathFolder.position + new Vector3(1.5f, 0, 0);
		Run(0.7f);
		Assert.True(path.enabled);
		Assert.False(view.EnemySeesThePlayerStatic || view.GoTowardsOriginalPosition);
		Assert.False(l.Archer.GetComponent<MineBotAI>().enabled);
	}

	[Fact]
	public void J10_InLevelNineTheAlarmSoundsAndTheGameIsOver()
	{
		// Level.Build is called without Start so the alarm is added before any frame runs; the
		// siren starts disabled, so its being enabled and playing after 0.8 s is the alarm's
		// doing.
		PlayerPrefs.SetInt("LevelSelected", 9);
		l = Level.Build();
		GameObject alarm = Level.Obj("Alarm");
		AudioSource siren = alarm.AddComponent<AudioSource>();
		siren.clip = new AudioClip { name = "siren", length = 3 };
		siren.enabled = false;
		alarm.AddComponent<AlarmScript>();
		Place(l.Archer, 0, 5, 180);
		Run(0.8f);
		Assert.True(siren.enabled && siren.isPlaying);
		Assert.False(l.GameOverPanel.activeSelf);
		// The game-over panel is still hidden at 0.8 s and shown by 2.8 s, after the 3 s siren
		// clip has been playing for some time.
		Run(2);
		Assert.True(l.GameOverPanel.activeSelf);
	}

	[Fact]
	public void J11_ArcherChasesBeyondFifteenAndShootsAboutOnceASecond()
	{
		Start();
		// At z 20 the forced attack only chases (agent on, canMove) and fires nothing; moved to z
		// 10 it fires within one frame, stops and turns to face -z, toward the player.
		GameObject archer = Place(l.Archer, 0, 20);
		EnemyAttack attack = archer.GetComponent<EnemyAttack>();
		attack.target = l.Player;
		attack.Attack = true;
		Run(0.1f);
		Assert.True(archer.GetComponent<NavMeshAgent>().enabled && archer.GetComponent<MineBotAI>().canMove);
		Assert.Equal(0, Arrows);

		Place(archer, 0, 10);
		Run(0.02f);
		Assert.Equal(1, Arrows);
		Assert.False(archer.GetComponent<MineBotAI>().enabled);
		Assert.True(Vector3.Angle(archer.transform.forward, -Vector3.forward) < 1);
		Run(0.7f);
		// Each arrow takes 0.05 off the health fill: 1 to 0.95 on the first hit, then 0.9 about a
		// second later.
		Assert.Equal(0.95f, l.Health.fillAmount, 3);
		Assert.Equal(0, Arrows);
		Run(1);
		Assert.Equal(0.9f, l.Health.fillAmount, 3);
	}

	[Fact]
	public void J11_SwordsmanChasesSwingsAndItsSwordHitsOncePerSwing()
	{
		// Clips adds the three legacy clips so IsPlaying can report the swing, the hit reaction
		// and the idle.
		Start();
		GameObject swordsman = Place(l.Swordsman, 0, 6);
		Animation model = Clips(swordsman, "standing_melee_attack_horizontal", "standing_react_large_gut", "unarmed_idle");
		EnemyAttack attack = swordsman.GetComponent<EnemyAttack>();
		attack.target = l.Player;
		attack.Attack = true;
		Run(0.1f);
		Assert.True(swordsman.GetComponent<MineBotAI>().canMove);
		Assert.False(swordsman.GetComponent<PathFollow>().enabled);
		Run(1.5f);
		// After 1.6 s of chasing from z 6 the swordsman is within 3.1 units, swinging and no
		// longer moving.
		Assert.True(Vector3.Distance(swordsman.transform.position, l.Player.transform.position) <= 3.1f);
		Assert.True(model.IsPlaying("standing_melee_attack_horizontal"));
		Assert.False(swordsman.GetComponent<MineBotAI>().canMove);

		EnemySwordAttackCollider sword = model.GetComponent<EnemySwordAttackCollider>();
		// AttackTrue arms the sword; 10 frames of contact take off a single 0.05, one hit for the
		// swing.
		sword.AttackTrue();
		Run(0.2f);
		Assert.Equal(0.95f, l.Health.fillAmount, 3);

		// DisableEnemySight turns off the attack, MineBotAI and the NavMeshAgent at once and plays
		// the hit reaction; the attack is back on within 2.1 s.
		sword.DisableEnemySight();
		Assert.False(attack.enabled || swordsman.GetComponent<MineBotAI>().enabled || swordsman.GetComponent<NavMeshAgent>().enabled);
		Assert.True(model.IsPlaying("standing_react_large_gut"));
		Run(2.1f);
		Assert.True(attack.enabled);

		// Zero health puts the swordsman into its idle clip and keeps it from moving.
		l.Health.fillAmount = 0;
		Run(0.1f);
		Assert.True(model.IsPlaying("unarmed_idle"));
		Assert.False(swordsman.GetComponent<MineBotAI>().canMove);
	}

	[Fact]
	public void J11_PlayerKilledByArrowsWhileTheSwordsmanChasesLeavesTheEnemiesIdle()
	{
		Start();
		GameObject archer = Place(l.Archer, 0, 10, 180), swordsman = Place(l.Swordsman, 0, 25, 180);
		Animation bow = Clips(archer, "unarmed_idle"), sword = Clips(swordsman, "unarmed_idle");
		foreach (EnemyAttack attack in new[] { archer, swordsman }.Select(e => e.GetComponent<EnemyAttack>()))
		{
			attack.target = l.Player;
			attack.Attack = true;
		}
		// At 0.05 per arrow, a fill of 0.1 lets two arrows from the archer at z 10 kill the player
		// within 2 s while the swordsman at z 25 is still chasing.
		l.Health.fillAmount = 0.1f;
		Run(2);
		Assert.Equal(0, l.Player.layer);
		Assert.Null(swordsman.GetComponent<MineBotAI>()); // it was chasing
		Assert.True(bow.IsPlaying("unarmed_idle") && sword.IsPlaying("unarmed_idle"));
	}

	[Fact]
	public void J12_PatrolWrapsToThePathsFirstPoint()
	{
		Start();
		PathFollow path = l.Archer.GetComponent<PathFollow>();
		Animation model = Clips(l.Archer, "unarmed_walk_forward_inPlace");
		// In 25 frames the patrol is heading for point 2, and the archer has already passed x -6
		// while playing its walk clip.
		Run(0.5f);
		Assert.Equal(2, path.currentPoint);
		Assert.True(l.Archer.transform.position.x > -6);
		Assert.True(model.IsPlaying("unarmed_walk_forward_inPlace"));
		Run(6);
		// 6 s later currentPoint is 1 and the archer stands between x 2 and x 5.
		Assert.Equal(1, path.currentPoint); // turned back at the last point
		Assert.InRange(l.Archer.transform.position.x, 2, 5);
	}

	[Fact]
	public void J12_ChaseStopsWhenThePlayerSwimsAndEndsOnLayerZero()
	{
		Start();
		// Forcing MineBotAI on makes the archer run from z 30 toward the player; one second covers
		// between 2.5 and 4 units.
		GameObject archer = Place(l.Archer, 0, 30);
		Animation model = Clips(archer, "standing_run_forward_inPlace", "standing_idle_01");
		MineBotAI ai = archer.GetComponent<MineBotAI>();
		ai.enabled = ai.canMove = true;
		Run(1);
		Assert.InRange(archer.transform.position.z, 26, 27.5f);
		Assert.True(model.IsPlaying("standing_run_forward_inPlace"));

		// With the ground moved to layer 4 the archer stops within 5 frames: its z stays fixed to
		// three places over the next 0.5 s and it plays the idle clip.
		Engine.Scene().First(g => g.name == "Ground").layer = 4;
		Run(0.1f);
		float z = archer.transform.position.z;
		Run(0.5f);
		Assert.Equal(z, archer.transform.position.z, 3);
		Assert.True(model.IsPlaying("standing_idle_01"));

		// Player layer 0 is the layer the killed player ends on in the arrow test; within 2 frames
		// the chaser's MineBotAI is removed.
		l.Player.layer = 0;
		Run(0.04f);
		Assert.Null(archer.GetComponent<MineBotAI>());
	}

	[Fact]
	public void J13_AllKilledCompletesTheLevelOrInLevelTwoFlagsNoEnemiesLeft()
	{
		Start();
		EnemyCount count = EnemyCount.Instance;
		// Level 0 starts with two enemies; after both decrements the complete panel is still
		// hidden at 1.9 s and shown by 2.1 s.
		Assert.Equal(2, count.Counter);
		count.KillAllEnemies = true;
		count.DecreaseEnemy();
		count.DecreaseEnemy();
		Run(1.9f);
		Assert.False(l.CompletePanel.activeSelf);
		Run(0.2f);
		Assert.True(l.CompletePanel.activeSelf);

		Engine.Unload();
		// In level 2 the same two kills only set NoEnemiesLeft: the player's CharacterController
		// goes off at once, it and the CapsuleCollider are on again within 0.6 s, and no complete
		// panel appears.
		Start(2);
		EnemyCount.Instance.DecreaseEnemy();
		EnemyCount.Instance.DecreaseEnemy();
		Assert.True(EnemyCount.NoEnemiesLeft);
		Assert.False(l.Player.GetComponent<CharacterController>().enabled);
		Run(0.6f);
		Assert.True(l.Player.GetComponent<CharacterController>().enabled && l.Player.GetComponent<CapsuleCollider>().enabled);
		Assert.False(l.CompletePanel.activeSelf);
	}

	[Fact]
	public void J13_CompleteRecordsTheSelectedLevelOnlyAndFades()
	{
		Start(3);
		// Completing level 3 records only Level3Completed, shows the panel, mutes the listener and
		// logs the reward video call; within a second Controls is gone and the panel's CanvasGroup
		// has faded past 0.3 alpha.
		GameOverAndCompleteHandler.Instance.GameCompleteFunc();
		Assert.Equal(1, PlayerPrefs.GetInt("Level3Completed"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level2Completed") + PlayerPrefs.GetInt("Level4Completed"));
		Assert.True(l.CompletePanel.activeInHierarchy);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Logged("ShowRewardBasedVideo"));
		Run(1);
		Assert.DoesNotContain(Engine.Scene(), g => g.name == "Controls");
		Assert.True(l.CompletePanel.transform.parent.GetComponent<CanvasGroup>().alpha > 0.3f);

		Engine.Unload();
		// Level 11 records no completion; GameOverFunc shows the game-over panel and logs an
		// interstitial.
		Start(11);
		GameOverAndCompleteHandler.Instance.GameCompleteFunc();
		Assert.Equal(0, PlayerPrefs.GetInt("Level11Completed"));
		GameOverAndCompleteHandler.Instance.GameOverFunc();
		Assert.True(l.GameOverPanel.activeInHierarchy);
		Assert.True(Logged("ShowInterstitial"));
	}

	/// <summary>
	/// Markers are the first child of each child of Points; index i is both the objective order and
	/// the child index.
	/// </summary>
	PointCollision Marker(int i) => l.Points.transform.GetChild(i).GetChild(0).GetComponent<PointCollision>();
	/// <summary>
	/// The player is teleported onto the marker and 5 frames let its trigger fire.
	/// </summary>
	void Enter(int i) { l.Player.transform.position = Marker(i).transform.position; Run(0.1f); }
	/// <summary>
	/// Moves the player off every marker, so it can enter the next one afresh.
	/// </summary>
	void Leave() { l.Player.transform.position = Vector3.zero; Run(0.1f); }

	[Fact]
	public void J14_WalkingOntoTheMarkersShowsTheNextAndTheLastCompletes()
	{
		Start();
		Assert.Same(l.Points.transform.GetChild(0).gameObject, PointsCollection.Object);
		// Entering marker 0 advances PointsCollection to index 1, shows and selects point 1, hides
		// marker 0 and strips the minimap item from its icon; entering the last marker completes
		// the level.
		Enter(0);
		Assert.Equal(1, PointsCollection.Index);
		Assert.True(l.Points.transform.GetChild(1).gameObject.activeSelf);
		Assert.Same(l.Points.transform.GetChild(1).gameObject, PointsCollection.Object);
		Assert.False(Marker(0).gameObject.activeSelf);
		Assert.Null(Marker(0).MapIcon.GetComponentInChildren<bl_MiniMapItem>());
		Enter(1);
		Assert.True(l.CompletePanel.activeSelf);
	}

	[Fact]
	public void J14_BombInLevelSevenAndShotObjective()
	{
		Start(7);
		// The bomb starts inactive; entering marker 0 plays Pickup and disables RTSControl, and
		// the bomb appears after 1.1 s together with the Bomb statement.
		ObjectiveCompleteText dialogue = Dialogue(new[] { "Bomb" }, new string[0]);
		GameObject bomb = Level.Obj("Bomb", null, -10, 0.5f, 14, active: false);
		Marker(0).Bomb = bomb;
		Enter(0);
		Assert.True(l.Animator.GetCurrentAnimatorStateInfo(0).IsName("Pickup"));
		Assert.False(RTSControl.Instance.enabled);
		Assert.False(bomb.activeSelf);
		Run(1.1f);
		Assert.True(bomb.activeSelf);
		StatementStarted(dialogue, "Bomb");

		Engine.Unload();
		Start();
		void Shoot(PointCollision marker)
		{
			// Three particle children under the marker; BulletHitObjective must leave none of them
			// within one frame.
			for (int i = 0; i < 3; i++) Level.Obj("Spark" + i, marker.gameObject).AddComponent<ParticleSystem>();
			marker.BulletHitObjective();
			Run(0.02f);
			Assert.Empty(marker.GetComponentsInChildren<ParticleSystem>());
		}
		Shoot(Marker(0));
		Assert.Equal(1, PointsCollection.Index);
		// Shooting marker 0 advances the index like walking onto it, sets Brake and shows point 1;
		// shooting marker 1 must not log an exception.
		Assert.True(PointsCollection.Brake);
		Assert.True(l.Points.transform.GetChild(1).gameObject.activeSelf);
		Shoot(Marker(1)); // the last one
	}

	[Fact]
	public void J14_HostagesAreFreedAndCiviliansOnlyWithNoEnemiesLeft()
	{
		Start();
		Dialogue(new[] { "Free" }, new string[0]);
		// The hostage starts under l.Enemies; entering 0 then leaving makes marker 1 current with
		// the player off it.
		GameObject hostage = Level.Obj("Hostage", l.Enemies);
		hostage.AddComponent<Animation>();
		Marker(1).Hostage = new[] { hostage };
		Enter(0); Leave();
		Enter(1);
		// Freeing detaches the hostage from its parent and puts it at y 23.222; the Free statement
		// starts 0.5 s later.
		Assert.Null(hostage.transform.parent);
		Assert.Equal(23.222f, hostage.transform.position.y, 3);
		Run(0.5f);
		StatementStarted(ObjectiveCompleteText.Instance, "Free");

		Engine.Unload();
		Start();
		Dialogue(new[] { "Rescued" }, new string[0]);
		Civilian();
		Enter(1);
		// With enemies left a civilian rescue does nothing: the marker stays and the civilian
		// keeps its parent.
		Assert.True(Marker(1).gameObject.activeSelf);
		Assert.NotNull(Marker(1).Hostage[0].transform.parent);

		Engine.Unload();
		Start();
		Dialogue(new[] { "Rescued" }, new string[0]);
		Civilian();
		// NoEnemiesLeft set by hand is what lets the same rescue hide the marker and detach the
		// civilian.
		EnemyCount.NoEnemiesLeft = true;
		Enter(1);
		Assert.False(Marker(1).gameObject.activeSelf);
		Assert.Null(Marker(1).Hostage[0].transform.parent);
	}

	void Civilian()
	{
		// Marks marker 1 a civilian rescue whose hostage lives under l.Enemies, then makes marker
		// 1 current with the player off it.
		Marker(1).CivilianRescue = true;
		Marker(1).Hostage = new[] { Level.Obj("Civilian", l.Enemies) };
		Marker(1).Hostage[0].AddComponent<Animation>();
		Enter(0); Leave();
	}

	/// <summary>The objective dialogue: a panel with its animation, the next button two levels below it.</summary>
	ObjectiveCompleteText Dialogue(string[] text, string[] text2, params string[] text3)
	{
		// A joystick, a hidden statement panel and the Next button two levels below it are made
		// before the dialogue that uses them.
		Level.Obj("Joystick").AddComponent<SimpleJoystick>();
		GameObject panel = Level.Obj("StatementPanel", active: false);
		panel.AddComponent<Animation>();
		GameObject next = Level.Obj("Next", Level.Obj("Frame", panel));
		next.AddComponent<Image>();
		next.AddComponent<Button>();
		GameObject holder = Level.Obj("DialogueHolder");
		ObjectiveCompleteText dialogue = Level.Obj("Dialogue", holder).AddComponent<ObjectiveCompleteText>();
		dialogue.gameObject.AddComponent<TypeWriterEffect>();
		dialogue.TextObj = Level.Obj("Text", panel);
		dialogue.TextObj.AddComponent<Text>();
		dialogue.NextButtonObj = next;
		dialogue.Text = text; dialogue.Text2 = text2; dialogue.Text3 = text3;
		dialogue.OkTexture = new Sprite(); dialogue.DefaultTexture = new Sprite();
		dialogue.ObjectWhichYouWantToDisable = new[] { Level.Obj("Hud") };
		// One frame so the dialogue scripts start before the caller sets a trigger.
		Run(0.02f);
		return dialogue;
	}

	/// <summary>The statement began: its first line typed out, what it hides hidden.</summary>
	static void StatementStarted(ObjectiveCompleteText d, string line)
	{
		// Uses equality, so the caller must have run long enough for the whole line to be typed.
		Assert.Equal(line, d.TextObj.GetComponent<Text>().text);
		Assert.False(d.ObjectWhichYouWantToDisable[0].activeSelf);
	}

	/// <summary>
	/// Clicks Next, then 25 frames let the following line type out in full.
	/// </summary>
	void Next(ObjectiveCompleteText d) { d.NextButtonObj.GetComponent<Button>().onClick.Invoke(); Run(0.5f); }

	[Fact]
	public void J15_DialogueRoundsAreTypedLineByLineAndTheLastCompletesTheGame()
	{
		Start();
		// Round one shows Text's two lines; Text2 is a second round started by another trigger.
		ObjectiveCompleteText d = Dialogue(new[] { "Find the scroll", "Go" }, new[] { "Done" });
		Text text = d.TextObj.GetComponent<Text>();
		GameObject hud = Level.Obj("Hud");
		d.ObjectWhichYouWantToDisable = new[] { hud };
		d.GameComplete = true;
		d.StatementTrigger = true;
		Run(0.1f);
		// After 5 frames the typewriter has shown part of the 15-character first line; the line is
		// complete 25 frames later.
		Assert.True(text.text.Length > 1 && text.text.Length < 15);
		// The button's grandparent is the statement panel, since Next sits under Frame under it.
		Assert.True(d.NextButtonObj.transform.parent.parent.gameObject.activeSelf);
		Assert.False(hud.activeSelf);
		Run(0.5f);
		Assert.Equal("Find the scroll", text.text);
		Next(d);
		Assert.Equal("Go", text.text);
		Run(0.6f);
		// On the round's last line the Next button shows OkTexture.
		Assert.Same(d.OkTexture, d.NextButtonObj.GetComponent<Image>().sprite);
		Next(d);
		Assert.True(hud.activeSelf);
		// Closing round one restores the hud and sets CounterStatement to 1 without completing, as
		// Text2 is still ahead.
		Assert.Equal(1, d.CounterStatement);
		Assert.False(l.CompletePanel.activeSelf);

		d.StatementTrigger = true;
		Run(0.5f);
		Assert.Equal("Done", text.text);
		Next(d);
		Assert.True(l.CompletePanel.activeSelf);

		Engine.Unload();
		Start();
		// With Text, Text2 and Text3 set, the level completes only after the third round's Next.
		d = Dialogue(new[] { "Find" }, new[] { "Fight" }, "Home");
		d.GameComplete = true;
		for (int round = 0; round < 3; round++)
		{
			Assert.False(l.CompletePanel.activeSelf);
			d.StatementTrigger = true;
			Run(0.5f);
			Next(d);
		}
		Assert.True(l.CompletePanel.activeSelf);
	}

	[Fact]
	public void J15_CutsceneTriggerInLevelOneAndInstructions()
	{
		Start(1);
		ObjectiveCompleteText d = Dialogue(new[] { "Cut" }, new string[0]);
		// The trigger box 0.5 units from the origin overlaps the player, so within 0.3 s it starts
		// the Cut statement.
		GameObject trigger = Level.Obj("CutsceneTrigger", null, 0, 0.5f, 0.5f);
		Level.Box<BoxCollider>(trigger, true);
		trigger.AddComponent<TriggerObjCutscene>();
		Run(0.3f);
		Assert.Equal("Cut", d.TextObj.GetComponent<Text>().text);

		GameObject panel = Level.Obj("InstructionPanel");
		// The 0.5 s InstructionOf clip times the panel's closing: still shown at 0.4 s after the
		// last OK, gone by 0.6 s.
		panel.AddComponent<Animation>().AddClip(new AnimationClip { length = 0.5f }, "InstructionOf");
		GameObject ok = Level.Obj("OK", panel);
		ok.AddComponent<Button>();
		GameObject lines = Level.Obj("Lines", active: false);
		Text text = Level.Obj("InstructionText", lines).AddComponent<Text>();
		InstructionScript instructions = Level.Obj("Instructions", Level.Obj("Holder")).AddComponent<InstructionScript>();
		instructions.gameObject.AddComponent<TypeWriterEffect>();
		instructions.InstructionText = text.gameObject; instructions.OkButton = ok;
		instructions.Text = new[] { "Move", "Hide" };
		Run(0.3f);
		Assert.True(lines.activeSelf);
		// The inactive Lines object is shown within 0.3 s with empty text; Move is typed by 0.8 s.
		Assert.Equal("", text.text);
		Run(0.5f);
		Assert.Equal("Move", text.text);
		ok.GetComponent<Button>().onClick.Invoke();
		Run(0.5f);
		Assert.Equal("Hide", text.text);
		ok.GetComponent<Button>().onClick.Invoke();
		Run(0.4f);
		Assert.True(panel.activeSelf);
		Run(0.2f);
		Assert.False(panel.activeSelf || instructions.gameObject.activeSelf);
	}

	[Fact]
	public void J16_StoryMovesTheCameraAlongEachCurveThenRestores()
	{
		// No level is built here; the story runs alone with two curves from z 0 to z 4, at x 0 and
		// at x 10.
		GameObject cam = Level.Obj("Cam"), hud = Level.Obj("Hud"), map = Level.Obj("MiniMapCanvas2D");
		CanvasGroup mapGroup = map.AddComponent<CanvasGroup>();
		BezierCurve Curve(float x)
		{
			BezierCurve c = Level.Obj("Curve").AddComponent<BezierCurve>();
			c.points = new[] { new Vector3(x, 0, 0), new Vector3(x, 0, 4) };
			return c;
		}
		StoryScript story = Level.Obj("Story").AddComponent<StoryScript>();
		story.climpCurve = new[] { Curve(0), Curve(10) };
		story.CameraObj = cam; story.speedModifier = 1;
		story.text = Level.Obj("Caption").AddComponent<Text>();
		story.TextString = new[] { "one", "two", "end" };
		story.GameObjectiveWhichYouWantToDisable = new[] { hud, map };
		Run(0.5f);
		Assert.False(hud.activeSelf);
		Assert.Equal(0, mapGroup.alpha);
		Assert.Equal("one", story.text.text);
		// At 0.5 s, z between 1.5 and 2.5 puts the camera about halfway along the first curve,
		// with the hud hidden and the map's alpha 0.
		Assert.InRange(cam.transform.position.z, 1.5f, 2.5f);
		Run(1);
		Assert.Equal("two", story.text.text);
		Assert.Equal(10, cam.transform.position.x);
		Run(1);
		Assert.Equal("end", story.text.text);
		Assert.True(hud.activeSelf);
		Assert.Equal(1, mapGroup.alpha);
		// By 2.5 s the story shows its last caption, restores the hud and the map alpha and has
		// destroyed itself, which the Unity object's false test shows.
		Assert.False(story);

		GameObject title = Level.Obj("Title");
		title.AddComponent<CanvasGroup>();
		LevelName name = title.AddComponent<LevelName>();
		name.LevelInstruction = Level.Obj("Instruction", active: false);
		name.CanvasMainObj = Level.Obj("MainCanvas");
		name.MiniMap = map;
		Run(0.1f);
		Assert.False(name.CanvasMainObj.activeSelf);
		Assert.Equal(0, mapGroup.alpha);
		// The title is still there at 4.4 s and destroyed by 4.7 s, after which the main canvas,
		// the instruction and the map alpha are restored.
		Run(4.3f);
		Assert.True(name);
		Run(0.3f);
		Assert.False(name);
		Assert.True(name.CanvasMainObj.activeSelf && name.LevelInstruction.activeSelf);
		Assert.Equal(1, mapGroup.alpha);
	}
}
