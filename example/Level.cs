/*
 * Builds one playable level in code and keeps handles to the parts the host loop reads. The level
 * holds a HUD canvas, blade and arrow prefabs, the player with its scripts and child trigger
 * boxes, a follow camera, two patrolling enemies and two objective points. Build is the entry
 * point and calls the Obj, Box, Point and Enemy helpers, wiring each script's fields to the
 * objects it needs. Parents are created before their children, and the player exists before the
 * camera, enemies and points that refer to it.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using PigeonCoopToolkit.Effects.Trails;

/// <summary>
/// One level as a loaded scene would hold it, built from the game's own classes: the part of the
/// scene file and the editor that Unity would play. Ground top at y 0; every box is 1 unit unless scaled.
/// </summary>
public class Level
{
	public GameObject Player, Model, Sword, Archer, Swordsman, Enemies, Points, Canvas, StealthButton, WatchAdButton;
	public GameObject GameOverPanel, CompletePanel, PausePanel, BladePrefab, BloodPrefab, ArrowPrefab, Camera;
	public Animator Animator;
	public Image Health;
	public Text Stars;

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent, or world
	/// coordinates when there is none. With active false the object starts hidden.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Sets the object's own localScale rather than a collider size, so any children of a boxed
	/// object are scaled with it. For example, the blade's Mesh child sits under the 0.3 scale.
	/// </summary>
	public static T Box<T>(GameObject g, bool trigger, float sx = 1, float sy = 1, float sz = 1) where T : Collider, new()
	{
		g.transform.localScale = new Vector3(sx, sy, sz);
		T c = g.AddComponent<T>();
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// An empty clip that carries only a name and a length, 0.3 seconds unless given.
	/// </summary>
	static AudioClip Clip(string name, float length = 0.3f) => new AudioClip { name = name, length = length };

	public static Level Build()
	{
		var l = new Level();
		Obj("Ads").AddComponent<GoogleMobileAdsScript>();
		SoundEffectsHelper sounds = Obj("Sounds").AddComponent<SoundEffectsHelper>();
		sounds.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		sounds.Sword1 = Clip("sword1"); sounds.Sword2 = Clip("sword2"); sounds.Sword3 = Clip("sword3");
		sounds.NinjaStar = Clip("ninjastar"); sounds.Die = Clip("die"); sounds.ButtonClickSound = Clip("click"); sounds.PlayerDieSound = Clip("playerdie");
		// A 200 by 1 by 200 box centred at y -0.5 puts the ground's top at y 0. A unit box placed
		// at y 0.5, such as the player, rests on it.
		Box<BoxCollider>(Obj("Ground", null, 0, -0.5f), false, 200, 1, 200);

		// The HUD
		l.Canvas = Obj("Canvas");
		GameObject controls = Obj("Controls", l.Canvas);
		controls.AddComponent<CanvasGroup>();
		l.Health = Obj("HealthBar", controls).AddComponent<Image>();
		l.Stars = Obj("StarCount", controls).AddComponent<Text>();
		l.Stars.text = "5";
		GameObject walkRun = Obj("WalkRun", controls);
		walkRun.AddComponent<Image>();
		// Both buttons start hidden. WatchAd is handed to HandleAttack and StealthKillButton to
		// ButtonController.
		l.WatchAdButton = Obj("WatchAd", controls, active: false);
		l.StealthButton = Obj("StealthKillButton", controls, active: false);
		l.Canvas.AddComponent<ButtonController>().StealthKillObj = l.StealthButton;
		// The end panels sit under an inactive, fully transparent group.
		GameObject ends = Obj("EndPanels", l.Canvas, active: false);
		ends.AddComponent<CanvasGroup>().alpha = 0;
		l.GameOverPanel = Obj("GameOver", ends, active: false);
		l.CompletePanel = Obj("GameComplete", ends, active: false);
		GameOverAndCompleteHandler end = l.Canvas.AddComponent<GameOverAndCompleteHandler>();
		end.GameOver = l.GameOverPanel; end.GameComplete = l.CompletePanel;
		// The controls group is the one object listed to be disabled when the level ends.
		end.GameObjectsWhichYouWantTo_Disable = new[] { controls };
		l.PausePanel = Obj("PausePanel", l.Canvas, active: false);
		GameObject miniMap = Obj("MiniMapCanvas2D", l.Canvas);
		ButtonScript buttons = l.Canvas.AddComponent<ButtonScript>();
		buttons.PausePanel = new[] { l.PausePanel }; buttons.MiniMapObj = new[] { miniMap };
		buttons.GameOverPanel = l.GameOverPanel;

		// Prefabs
		l.BloodPrefab = Engine.Prefab(Obj("Blood"));
		l.BladePrefab = Engine.Prefab(Obj("NinjaBlade"));
		Box<BoxCollider>(l.BladePrefab, true, 0.3f, 0.3f, 0.3f);
		l.BladePrefab.AddComponent<NinjaBlade>().BloodEffect = l.BloodPrefab;
		l.BladePrefab.AddComponent<Trail>(); l.BladePrefab.AddComponent<SmokeTrail>();
		GameObject mesh = Obj("Mesh", l.BladePrefab);
		mesh.AddComponent<MeshRenderer>();
		mesh.AddComponent<KunaiRotation>().ySpeed = 720;
		l.ArrowPrefab = Engine.Prefab(Obj("Arrow"));
		Box<BoxCollider>(l.ArrowPrefab, true, 0.2f, 0.2f, 0.6f);
		l.ArrowPrefab.AddComponent<ArrowScript>().speed = 20;

		// The player
		l.Player = Obj("Player", null, 0, 0.5f, 0);
		// Layer 8 is bit 8 of the enemies' targetMask.
		l.Player.tag = "Player"; l.Player.layer = 8;
		l.Player.AddComponent<CharacterController>();
		l.Player.AddComponent<CapsuleCollider>().enabled = false; // the level-2 collider toggle; off so a hit counts once
		l.Player.AddComponent<NavMeshAgent>().enabled = false;
		RTSControl control = l.Player.AddComponent<RTSControl>();
		// Each footstep gets its own AudioSource, so the two clips can play independently.
		control.footStep1 = l.Player.AddComponent<AudioSource>(); control.footStep1.clip = Clip("footstep1", 0.4f);
		control.footStep2 = l.Player.AddComponent<AudioSource>(); control.footStep2.clip = Clip("footstep2", 0.4f);
		control.footStep1.playOnAwake = control.footStep2.playOnAwake = false;
		l.Player.AddComponent<StateManager>();
		l.Player.AddComponent<AnimationController>();
		InputHandler input = l.Player.AddComponent<InputHandler>();
		HandleAttack attack = l.Player.AddComponent<HandleAttack>();
		l.Player.AddComponent<PlayerHealth>().HealthBar = l.Health;
		l.Player.AddComponent<WeaponManager>();
		l.Model = Obj("Model", l.Player);
		l.Animator = l.Model.AddComponent<Animator>();
		// The 5 by 1 by 5 trigger around the player is the stealth-kill reach. The knife is shown
		// and the ninja sword hidden at start.
		StealthKill stealth = Obj("StealthKill", l.Player).AddComponent<StealthKill>();
		Box<BoxCollider>(stealth.gameObject, true, 5, 1, 5);
		stealth.EnableKnife = Obj("Knife", l.Model);
		stealth.NinjaSword = Obj("NinjaSword", l.Model, active: false);
		GameObject closer = Obj("CloserEnemy", l.Player);
		// A wider 12 by 1 by 12 trigger for the CloserEnemy script.
		Box<BoxCollider>(closer, true, 12, 1, 12);
		closer.AddComponent<CloserEnemy>();
		// The array length must match the loop count of 5, or the loop would index past the end.
		attack.attackHitBoxes = new Collider[5];
		for (int i = 0; i < 5; i++)
		{
			// All five boxes sit 1 unit in front of the player. They are on layer 2 and are 1.5 by
			// 1 by 1.5 triggers.
			GameObject hitBox = Obj("HitBox" + i, l.Player, 0, 0, 1);
			hitBox.layer = 2;
			attack.attackHitBoxes[i] = Box<BoxCollider>(hitBox, true, 1.5f, 1, 1.5f);
		}
		// The chained assignment gives one Sword object to both the level and InputHandler.
		l.Sword = input.Sword = Obj("Sword", l.Player);
		input.WalkAndRunObj = walkRun; input.WalkTexture = new Sprite(); input.RunTexture = new Sprite();
		// The throw point is 0.8 units ahead of the player.
		attack.BladeThrowPosition = Obj("BladeThrowPoint", l.Player, 0, 0, 0.8f);
		attack.NinjaBlade = l.BladePrefab; attack.BloodEffect = l.BloodPrefab;
		attack.WatchAddButton = l.WatchAdButton; attack.text = l.Stars;
		GameObject trail = Obj("SwordTrail", l.Player);
		trail.AddComponent<Trail>();
		trail.AddComponent<TrailObj>();

		l.Camera = Obj("Main Camera");
		l.Camera.tag = "MainCamera";
		// Tilts the camera 25 degrees about x to look down on the player.
		l.Camera.transform.localEulerAngles = new Vector3(25, 0, 0);
		l.Camera.AddComponent<Camera>();
		// GameCamera follows the player's transform through its field named tank.
		l.Camera.AddComponent<GameCamera>().tank = l.Player.transform;

		// The enemies and their patrol paths
		EnemyCount count = Obj("Enemies").AddComponent<EnemyCount>();
		l.Enemies = count.gameObject;
		// The archer (melee false) patrols along x from -6 to 6 at z 25. The swordsman (melee
		// true) patrols along z from 8 to 18 at x 12.
		l.Archer = Enemy(l, "Archer", false, new Vector3(-6, 0.5f, 25), new Vector3(6, 0.5f, 25));
		l.Swordsman = Enemy(l, "Swordsman", true, new Vector3(12, 0.5f, 8), new Vector3(12, 0.5f, 18));

		// Objective markers: a point holder each, with the marker and its minimap icon
		l.Points = Obj("Points");
		PointsCollection points = l.Points.AddComponent<PointsCollection>();
		// Point1 at (-10, 0.5, 10) starts active and Point2 at (-10, 0.5, -10) starts hidden.
		points.Points = new[] { Point(l, "Point1", -10, 10, true), Point(l, "Point2", -10, -10, false) };
		return l;
	}

	/// <summary>
	/// Makes a holder under Points with a 2 by 1 by 2 trigger marker and a map icon. The marker's
	/// PointCollision gets the icon and the Points root.
	/// </summary>
	static GameObject Point(Level l, string name, float x, float z, bool active)
	{
		GameObject point = Obj(name, l.Points, x, 0.5f, z, active);
		GameObject marker = Obj("Marker", point);
		Box<BoxCollider>(marker, true, 2, 1, 2);
		PointCollision collision = marker.AddComponent<PointCollision>();
		collision.MapIcon = Obj("MapIcon", point);
		Obj("Icon", collision.MapIcon).AddComponent<bl_MiniMapItem>();
		collision.ForKillingMajor_RefofParent = l.Points;
		return point;
	}

	/// <summary>
	/// Builds a two-point patrol path plus an enemy with sight, attack, health, path following and
	/// a minimap item.
	/// </summary>
	static GameObject Enemy(Level l, string name, bool melee, Vector3 from, Vector3 to)
	{
		GameObject path = Obj(name + "Path", null, from.x, from.y, from.z);
		// P2's offset is to minus from. For the archer, the path sits at (-6, 0.5, 25) and P2 at
		// local (12, 0, 0), which is world (6, 0.5, 25).
		Obj("P1", path, 0, 0, 0); Obj("P2", path, to.x - from.x, 0, to.z - from.z);
		// Enemies lies at the origin, so the local position equals "from" in world space. The path
		// object stays a root and is not under the enemy.
		GameObject e = Obj(name, l.Enemies, from.x, from.y, from.z);
		e.tag = "Enemy"; e.layer = 9;
		e.AddComponent<CapsuleCollider>();
		e.AddComponent<NavMeshAgent>();
		FieldOfView view = e.AddComponent<FieldOfView>();
		view.PlayerRef = l.Player; view.viewAngle = 120; view.MeleeSoldier = melee;
		// (1 << 8) | (1 << 9) is 256 + 512 = 768, which selects the player's layer 8 and the enemy
		// layer 9.
		view.targetMask = (1 << 8) | (1 << 9);
		view.obstacleMask = 1 << 10; // walls that block sight
		EnemyAttack attack = e.AddComponent<EnemyAttack>();
		attack.MeleeSoldier = melee; attack.PlayerRef = l.Player; attack.Arrow = l.ArrowPrefab;
		attack.bulletSpawnPoint = Obj("ArrowSpawn", e, 0, 0, 0.8f);
		MineBotAI ai = e.AddComponent<MineBotAI>();
		// MineBotAI starts disabled but already has the player as its target.
		ai.enabled = false; ai.target = l.Player.transform;
		e.AddComponent<EnemyHealth>().HealthBar = Obj("HealthBar", e, 0, 1, 0).AddComponent<Image>();
		PathFollow follow = e.AddComponent<PathFollow>();
		// PathFollow walks the P1 and P2 children of the path at speed 2.
		follow.PathFolder = path.transform; follow.Movement = true; follow.speed = 2;
		e.AddComponent<bl_MiniMapItem>();
		GameObject model = Obj("Model", e);
		model.AddComponent<Animation>();
		EnemySwordAttackCollider sword = model.AddComponent<EnemySwordAttackCollider>();
		// The sword hit box is a 1 by 1 by 3 trigger centred 1.5 units ahead on layer 2.
		GameObject swordBox = Obj("SwordHitBox", model, 0, 0, 1.5f);
		swordBox.layer = 2;
		sword.attackHitBoxes = new Collider[] { Box<BoxCollider>(swordBox, true, 1, 1, 3) };
		// A unit trigger 1 unit behind the enemy, on layer 2, for EnemyBack.
		GameObject back = Obj("EnemyBack", e, 0, 0, -1);
		back.layer = 2;
		back.AddComponent<EnemyBack>();
		Box<BoxCollider>(back, true);
		return e;
	}
}
