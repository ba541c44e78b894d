/*
 * Exercises menu buttons, scene loads, fade and loading screens, sound helpers, the orbit camera,
 * a tank and small effect scripts, mostly on objects made by hand rather than a built level. Menu
 * builds a canvas with ButtonScript and hidden animated panels and keeps the panels in fields for
 * the asserts. LoadsAfter clicks, runs a frame and returns the loaded scene name. As a load
 * empties the scene, a test that loads several times builds a fresh Menu inside each click. Static
 * flags that outlive a test are reset before they are checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using PigeonCoopToolkit.Effects.Trails;
using Xunit;

public class MenuAndEffectTests : GameTest
{
	/// <summary>
	/// Set by each Menu call, so they refer to the panels of the latest menu only.
	/// </summary>
	GameObject quit, rate, banner, store, setting, loading, difficulty;

	/// <summary>A menu scene: the ad and sound helpers, the buttons with their panels.</summary>
	ButtonScript Menu()
	{
		Level.Obj("Ads").AddComponent<GoogleMobileAdsScript>();
		SoundEffectsHelper sounds = Level.Obj("Sounds").AddComponent<SoundEffectsHelper>();
		sounds.gameObject.AddComponent<AudioSource>();
		sounds.ButtonClickSound = new AudioClip { name = "click" };
		ButtonScript b = Level.Obj("Canvas").AddComponent<ButtonScript>();
		// Each panel starts inactive under the canvas and has an Animation, which the open and
		// close buttons play.
		GameObject Panel(string name) { GameObject p = Level.Obj(name, b.gameObject, active: false); p.AddComponent<Animation>(); return p; }
		b.QuitPanel = quit = Panel("Quit"); b.RateUsPanel = rate = Panel("RateUs"); b.BannerAdMenuPanel = banner = Panel("Banner");
		b.StorePanel = store = Panel("Store"); b.SettingPanel = setting = Panel("Setting"); b.LoadingPanel = loading = Panel("Loading");
		// Only the store panel has a clip.
		store.GetComponent<Animation>().AddClip(new AnimationClip { length = 0.5f }, "ChildMainPanelOf");
		b.PausePanel = new[] { Panel("Pause") };
		b.MiniMapObj = new[] { Level.Obj("MiniMap", b.gameObject) };
		b.GameOverPanel = Panel("GameOver");
		// The difficulty panel is reached through a CanvasPanelHandler on the same canvas.
		b.gameObject.AddComponent<CanvasPanelHandler>().DifficultyLevelLoading = difficulty = Panel("DifficultyLoading");
		// One frame so every helper and ButtonScript has started before a button is pressed.
		Run(0.02f);
		return b;
	}

	/// <summary>The scene a click loads; the load leaves the scene empty.</summary>
	static string LoadsAfter(System.Action click)
	{
		click();
		Run(0.02f);
		// Read after one frame, when the load has run.
		return Application.loadedLevelName;
	}

	[Fact]
	public void J17_PauseAndResumeRestoreTimeVolumeAndPanels()
	{
		ButtonScript b = Menu();
		// The null entry checks that Pause and Resume pass over an unassigned panel, since any
		// exception they log fails the test in Dispose.
		b.PausePanel = new[] { b.PausePanel[0], null }; // an unassigned entry
		b.Pause();
		// Pause stops time, mutes the listener, shows the pause panel, hides the minimap and logs
		// an interstitial; Resume restores each of these.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(b.PausePanel[0].activeSelf);
		Assert.False(b.MiniMapObj[0].activeSelf);
		Assert.True(Logged("ShowInterstitial"));
		b.Resume();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		Assert.False(b.PausePanel[0].activeSelf);
		Assert.True(b.MiniMapObj[0].activeSelf);
	}

	[Fact]
	public void J17_SceneButtons()
	{
		// Escape pressed in the menu loads the Loading scene.
		Assert.Equal("Loading", LoadsAfter(() => { Menu(); Engine.Press(KeyCode.Escape); }));
		Assert.Equal("LevelSelection", LoadsAfter(() => Menu().LevelSelection()));
		// Retry shows the loading panel before LevelSelection loads.
		Assert.Equal("LevelSelection", LoadsAfter(() => { Menu().Retry(); Assert.True(loading.activeSelf); }));
		Assert.Equal("MainMenu", LoadsAfter(() => Menu().NextButton()));
		// NextButton loads MainMenu and leaves PanelNumber at 4.
		Assert.Equal(4, PlayerPrefs.GetInt("PanelNumber"));
		BackButtonAccordingToScene.EnableSelectLevel = true;
		// MainMenu loads scene index 0 and clears the static EnableSelectLevel flag.
		LoadsAfter(() => Menu().MainMenu());
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(BackButtonAccordingToScene.EnableSelectLevel);

		ButtonScript b = Menu();
		b.GameOverFunc();
		// GameOverFunc shows its panel between 1.9 s and 2.1 s later.
		Run(1.9f);
		Assert.False(b.GameOverPanel.activeSelf);
		Run(0.2f);
		Assert.True(b.GameOverPanel.activeSelf);
	}

	[Fact]
	public void J17_PanelsAndTheirLinks()
	{
		ButtonScript b = Menu();
		b.Quit();
		// Quit shows its panel and logs the ad call; Quit_No hides it between 0.4 s and 0.6 s
		// later.
		Assert.True(quit.activeSelf && Logged("HZInterstitialAd.Show"));
		b.Quit_No();
		Run(0.4f);
		Assert.True(quit.activeSelf);
		Run(0.2f);
		Assert.False(quit.activeSelf);
		b.Quit_Yes();
		Assert.True(Logged("Application.Quit"));

		b.RateUsMenu();
		Assert.True(rate.activeSelf);
		b.RateUsButton();
		// RateUsButton hides the panel and stores UserRateIt 1.
		Assert.False(rate.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("UserRateIt"));
		b.BannerAdMenu();
		Assert.True(banner.activeSelf);
		b.YesBannerAdd();
		Assert.False(banner.activeSelf);
		b.VisitStorePanel();
		Assert.True(store.activeSelf);
		b.Yes_VisitStore();
		Assert.False(store.activeSelf);
		// Three links are opened in this order; Substring(20) drops the 20-character prefix
		// Application.OpenURL plus its space.
		Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.example.sample.game", "https://play.google.com/store/apps/details?id=com.example.other.game",
			"https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID" }, Log.Where(m => m.StartsWith("Application.OpenURL ")).Select(m => m.Substring(20)));
		b.SettingButton_MainMenu();
		Assert.True(setting.activeSelf);
		b.SettingButton_MainMenu_Select();
		Assert.False(setting.activeSelf);
	}

	[Fact]
	public void J17_SettingsDifficultyTerrainAndNoAds()
	{
		ButtonScript b = Menu();
		CanvasHandler.Setting_bool = false; // a static: an earlier run may have set it
		b.SettingButton();
		// The flag is set at once; time keeps running at 1.1 s and is stopped by 2.1 s.
		Assert.True(CanvasHandler.Setting_bool);
		Run(1.1f);
		Assert.Equal(1, Time.timeScale);
		Run(1);
		Assert.Equal(0, Time.timeScale);

		b.HillButton();
		b.SnowButton();
		// Hill and Snow are kept exclusive: each button sets its own pref to 1 and the other to 0.
		Assert.Equal((1, 0), (PlayerPrefs.GetInt("Snow"), PlayerPrefs.GetInt("Hill")));
		b.HillButton();
		Assert.Equal((0, 1), (PlayerPrefs.GetInt("Snow"), PlayerPrefs.GetInt("Hill")));
		b.NoAds();
		// NoAds logs the purchase only while RemoveADDS is unset, so the second call adds nothing.
		Assert.Equal(1, Log.Count(m => m == "BUY ADS"));
		PlayerPrefs.SetInt("RemoveADDS", 1);
		b.NoAds();
		Assert.Equal(1, Log.Count(m => m == "BUY ADS"));
		b.Medium_Setting();
		Assert.Equal(1, PlayerPrefs.GetInt("DifficultyLevel"));
		b.Medium(); // no level chosen yet: nothing to load, the menu stays
		Run(0.02f);
		// Medium stores difficulty 1, but without a LevelSelected pref no scene loads and the menu
		// survives the frame.
		Assert.True(b && difficulty.activeSelf);

		// J18's level click stores the level that the difficulty buttons load
		Level.Obj("Stages").AddComponent<LoadSceneOnClick>().LoadScene5();
		// LoadScene5 stores 5, so Hard and then Easy both load Level5, storing difficulty 2 and 0
		// and setting FirstTime to 1.
		Assert.Equal(5, PlayerPrefs.GetInt("LevelSelected"));
		Assert.Equal("Level5", LoadsAfter(() => { Menu().Hard(); Assert.True(difficulty.activeSelf); }));
		Assert.Equal(2, PlayerPrefs.GetInt("DifficultyLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
		Assert.Equal("Level5", LoadsAfter(() => Menu().Easy()));
		Assert.Equal(0, PlayerPrefs.GetInt("DifficultyLevel"));
	}

	[Fact]
	public void J18_BackButtonsSwitchPanelsOrCarryTheFlagIntoTheReloadedMenu()
	{
		// Both back buttons work on these four objects, which switch between the main canvas and
		// the level selection.
		GameObject main = Level.Obj("MainCanvas", active: false), load = Level.Obj("Loading"), mainPanel = Level.Obj("MainPanel", active: false), select = Level.Obj("SelectLevel");
		BackButtonAccordingToScene Back(bool toMain)
		{
			GameObject button = Level.Obj("Back");
			// The 100 by 100 pixel inset is the touch area.
			button.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 100);
			BackButtonAccordingToScene back = button.AddComponent<BackButtonAccordingToScene>();
			back.SelectLevel_To_Main = toMain; back.ChingchiSelection_To_SelectLevel = !toMain;
			back.MainCanvas = main; back.Loading = load; back.MainPanel = mainPanel; back.SelectLevelPanel = select;
			return back;
		}
		Back(true);
		// A touch at x 200 falls outside the inset and changes nothing over 2 frames; one at (50,
		// 50) shows the main canvas and panel and hides the loading and level panels.
		Engine.Touch(new Vector3(200, 50));
		Run(0.04f);
		Assert.False(main.activeSelf);
		Engine.Touch(new Vector3(50, 50));
		Run(0.02f);
		Assert.True(main.activeSelf && mainPanel.activeSelf);
		Assert.False(load.activeSelf || select.activeSelf);
		Engine.Unload();

		// The other kind of back button loads MainMenu instead of switching panels.
		Back(false);
		Engine.Touch(new Vector3(50, 50));
		Run(0.02f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Back(true); // wakes before the canvases
		GameObject canvas = Level.Obj("Canvas"), levels = Level.Obj("LevelSelection");
		canvas.AddComponent<DisableEnableAccordingToBackButton>();
		levels.AddComponent<DisableEnableAccordingToBackButton>();
		Run(0.02f);
		// In the reloaded menu the flag hides Canvas and shows LevelSelection, and is then
		// cleared.
		Assert.False(canvas.activeSelf);
		Assert.True(levels.activeSelf);
		Assert.False(BackButtonAccordingToScene.EnableSelectLevel);
	}

	[Fact]
	public void J18_MenuScreensAndStages()
	{
		GameObject main = Level.Obj("MainCanvas"), levels = Level.Obj("LevelSelection", active: false);
		NextButtonIsPressed next = Level.Obj("Next").AddComponent<NextButtonIsPressed>();
		next.MainCanvas = main; next.LevelSelection = levels;
		DisableLoadingPanel loading = Level.Obj("Panel", Level.Obj("LoadingPanel")).AddComponent<DisableLoadingPanel>();
		loading.MainMenu = Level.Obj("MainMenu", active: false);
		StagesEnables1 stages = Level.Obj("Stages").AddComponent<StagesEnables1>();
		stages.Stages = new[] { Level.Obj("Stage1", active: false), Level.Obj("Stage2"), Level.Obj("Stage3") };
		EnableStagesScript keeper = Level.Obj("Keeper").AddComponent<EnableStagesScript>();
		keeper.EnableScript = keeper.EnableScript2 = stages.gameObject;
		Level.Obj("Show").AddComponent<ShowThePanels>();
		ShowThePanels.showPanels = false; // a static: an earlier run may have set it
		// Time is slowed first so that ShowThePanels restoring 1 can be seen; within one frame it
		// also sets showPanels and STARTAPPADD.
		Time.timeScale = 0.5f;
		Run(0.02f);
		Assert.Equal(1, Time.timeScale);
		Assert.True(ShowThePanels.showPanels);
		Assert.Equal(1, PlayerPrefs.GetInt("STARTAPPADD"));

		// NextButton swaps the main canvas for the level selection after a frame and clears its
		// static flag.
		Level.Obj("Menu").AddComponent<MenuButtons>().NextButton();
		Run(0.02f);
		Assert.False(main.activeSelf);
		Assert.True(levels.activeSelf);
		Assert.False(MenuButtons.NextButtonIsPressed);

		// Shows the main menu and hides the loading panel's parent.
		loading.DisableLoadingPanelFunc();
		Assert.True(loading.MainMenu.activeSelf);
		Assert.False(loading.transform.parent.gameObject.activeSelf);

		stages.enabled = false; // switched back on by the keeper: only a running script shows stage 2
		// With level 1 completed, the re-enabled script shows stages 1 and 2 and keeps stage 3
		// hidden.
		PlayerPrefs.SetInt("Level1Completed", 1);
		Run(0.04f);
		Assert.True(stages.Stages[0].activeSelf && stages.Stages[1].activeSelf);
		Assert.False(stages.Stages[2].activeSelf);

		Level.Obj("Selected").AddComponent<LevelSelectedLoading>();
		Run(0.02f);
		// LevelSelectedLoading loads the Control scene within one frame.
		Assert.Equal("Control", Application.loadedLevelName);
	}

	[Fact]
	public void J19_LoadingBarFillsShowsOneAdAndStartsTheFade()
	{
		Level.Obj("Ads").AddComponent<GoogleMobileAdsScript>();
		GameObject fade = Level.Obj("LoadingLevelSelection");
		fade.AddComponent<CanvasGroup>();
		FadeCanvas canvas = fade.AddComponent<FadeCanvas>();
		canvas.time = 5;
		LoadingBar bar = Level.Obj("Bar", Level.Obj("Frame", fade)).AddComponent<LoadingBar>();
		bar.loadingbar = bar.gameObject.AddComponent<Image>();
		// At speed 0.5 one interstitial is logged between 1.5 s and 1.7 s and no second one by 2.1
		// s, when the fade has been started with its time set to 0.
		bar.speed = 0.5f;
		Run(1.5f);
		Assert.False(Logged("ShowInterstitial"));
		Run(0.2f);
		Assert.Equal(1, Log.Count(m => m.Contains("ShowInterstitial")));
		Run(0.4f);
		Assert.Equal(1, Log.Count(m => m.Contains("ShowInterstitial")));
		Assert.True(canvas.StartFadeIn);
		Assert.Equal(0, canvas.time);
	}

	[Theory]
	[InlineData("BeforeLoadingToLoading")]
	[InlineData("LoadingToMenu")]
	[InlineData("MenuToLevelSelection")]
	[InlineData("LevelSelectionToLoading")]
	[InlineData("LoadingToLevel")]
	public void J19_EachFadeFlagDoesItsTransition(string flag)
	{
		Level.Obj("Ads").AddComponent<GoogleMobileAdsScript>();
		// LoadingToLevel runs on an object named LoadingLevelSelection; the other flags run on one
		// named Fade.
		GameObject fade = Level.Obj(flag == "LoadingToLevel" ? "LoadingLevelSelection" : "Fade");
		fade.AddComponent<CanvasGroup>().alpha = 0;
		FadeCanvas canvas = fade.AddComponent<FadeCanvas>();
		canvas.Speed = 1; canvas.time = 0.5f; canvas.StartFadeIn = true;
		canvas.MainMenu = Level.Obj("MainMenu", active: false);
		canvas.LevelSelection = Level.Obj("LevelSelection", active: false);
		canvas.LoadingLevel = Level.Obj("LoadingLevel", active: false);
		// Each case name must match a public field of FadeCanvas exactly, or GetField returns null
		// and SetValue throws.
		typeof(FadeCanvas).GetField(flag).SetValue(canvas, true);
		Run(0.6f);
		// The group fades in fully within 0.6 s and the object is still active at 1.1 s.
		Assert.Equal(1, fade.GetComponent<CanvasGroup>().alpha);
		Run(0.5f);
		Assert.True(fade.activeSelf);
		Run(1);
		string loaded = Application.loadedLevelName;
		// Two flags load a scene; the other three switch panels, with LevelSelectionToLoading also
		// logging an interstitial.
		if (flag == "BeforeLoadingToLoading") Assert.Equal("MainMenu", loaded);
		if (flag == "LoadingToLevel") Assert.Equal("Level", loaded);
		if (flag == "LoadingToMenu") Assert.True(canvas.MainMenu.activeSelf);
		if (flag == "MenuToLevelSelection") Assert.True(canvas.LevelSelection.activeSelf);
		if (flag == "LevelSelectionToLoading") Assert.True(canvas.LoadingLevel.activeSelf && Logged("ShowInterstitial"));
		// An empty name means nothing loaded; then the fade object is hidden and its flag cleared.
		if (loaded == "") Assert.False(fade.activeSelf || (bool)typeof(FadeCanvas).GetField(flag).GetValue(canvas));
	}

	[Fact]
	public void J19_FadePanelLoadsTheMenuAndHintsChange()
	{
		FadePanelAndFunctions panel = Level.Obj("FadePanel").AddComponent<FadePanelAndFunctions>();
		panel.Panel = panel.gameObject.AddComponent<Image>();
		panel.Panel.color = new Color(0, 0, 0, 0);
		panel.Speed = 1; panel.time = 1.5f; panel.LoadingToMenu = true;
		Text hint = Level.Obj("Hint").AddComponent<Text>();
		hint.gameObject.AddComponent<RandomTextAtLoading>();
		Run(0.02f);
		// The hint is filled on the first frame and refilled after being cleared; MainMenu loads
		// between 2.42 s and 2.62 s.
		Assert.StartsWith("Hint", hint.text);
		hint.text = "";
		Run(2);
		Assert.StartsWith("Hint", hint.text);
		Run(0.4f);
		Assert.Equal("", Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J20_EachSoundPlaysItsClipOnTheSourceAndAtThePoint()
	{
		Level.Build();
		Run(0.02f);
		AttackSounds events = Level.Obj("Model").AddComponent<AttackSounds>();
		SoundEffectsHelper s = SoundEffectsHelper.Instance;
		// Each sound also plays at the helper's position, logged as (1.00, 2.00, 3.00).
		s.transform.position = new Vector3(1, 2, 3);
		var calls = new (System.Action play, string clip)[] {
			(events.Sword1, "sword1"), (events.Sword2, "sword2"), (events.Sword3, "sword3"), (events.NinjaStar, "ninjastar"),
			(s.ButtonClickSoundEffect, "click"), (s.DieSound, "die"), (s.PlayerDieSoundEffect, "playerdie") };
		foreach (var (play, clip) in calls)
		{
			// Clearing the log before each call means exactly these two messages, in this order,
			// come from one call.
			Log.Clear();
			play();
			Assert.Equal(new[] { "PlayOneShot " + clip, "PlayClipAtPoint " + clip + " (1.00, 2.00, 3.00)" }, Log);
		}
	}

	[Fact]
	public void J21_CameraOrbitsItsTargetWithPitchClamped()
	{
		Level l = Level.Build();
		Run(0.02f);
		Transform cam = l.Camera.transform;
		// The camera starts 15 behind and 3.5 above the player, pitched down 25 degrees.
		Assert.Equal(l.Player.transform.position + Quaternion.Euler(25, 0, 0) * new Vector3(0, 3.5f, -15), cam.position);
		Engine.SetAxis("VerticalPad", -100);
		Run(0.02f);
		// Pitch is clamped: a pad value of -100 gives 40 and +100 gives 340, that is -20.
		Assert.Equal(40, cam.eulerAngles.x, 2);
		Engine.SetAxis("VerticalPad", 100);
		Run(0.04f);
		Assert.Equal(340, cam.eulerAngles.x, 2);
		Engine.SetAxis("VerticalPad", 0);
		Engine.SetAxis("HorizontalPad", 300);
		Run(0.02f);
		// One frame at 300 turns the yaw to 30.
		Assert.Equal(30, cam.eulerAngles.y, 2);
		Engine.SetAxis("HorizontalPad", 0);
		GameCamera.Instance.Destroyed = true;
		// With Destroyed set and the pad at 0 the yaw still moves, from 30 to 31 over 10 frames.
		Run(0.2f);
		Assert.Equal(31, cam.eulerAngles.y, 2);
	}

	[Fact]
	public void J22_TankMovesSidestepsWithItsTrailsAndFiresOncePerAnimation()
	{
		// The prefab is not counted among scene objects, since one shot gives a count of 1.
		GameObject prefab = Engine.Prefab(Level.Obj("Shell"));
		prefab.AddComponent<TankProjectile>().Speed = 10;
		prefab.GetComponent<TankProjectile>().Lifetime = 1;
		GameObject tank = Level.Obj("Tank");
		var forward = tank.AddComponent<TankAlwaysForward>();
		forward.Speed = 0.1f; forward.TrailSpeed = 0.5f; forward.TrailMaterial = new Material();
		var side = tank.AddComponent<TankTranslator>();
		side.TranslateDistance = 2; side.TrailTranslationEnabled = true;
		Trail trail = Level.Obj("Trail", tank).AddComponent<Trail>();
		tank.AddComponent<Animation>().AddClip(new AnimationClip { length = 0.5f }, "Fire");
		var gun = tank.AddComponent<TankWeaponController>();
		gun.ProjectilePrefab = prefab.GetComponent<TankProjectile>();
		gun.Nozzle = Level.Obj("Nozzle", tank, 0, 1, 2).transform;
		Run(0.2f);
		// At 0.1 per frame, 10 frames move the tank to z 1 and, at 0.5 per frame, the trail
		// texture offset to 5.
		Assert.Equal(1, tank.transform.position.z, 3);
		Assert.Equal(5, forward.TrailMaterial.mainTextureOffset.x, 3);

		Vector3 laid = trail.Points[0];
		// A steps the tank 2 units along its right, and the trail's first point moves with it; D
		// steps it back to x 0.
		Engine.Press(KeyCode.A);
		Run(0.02f);
		Assert.Equal(2, tank.transform.position.x, 3);
		Assert.Equal(laid.x + 2, trail.Points[0].x, 3);
		Engine.Press(KeyCode.D);
		Run(0.02f);
		Assert.Equal(0, tank.transform.position.x, 3);

		int Shells() => Engine.Scene().Count(g => g.name == "Shell");
		Engine.Press(KeyCode.Space);
		Run(0.02f);
		Engine.Press(KeyCode.Space);
		Run(0.02f);
		// The second Space, one frame later, fires nothing while the 0.5 s Fire clip plays.
		Assert.Equal(1, Shells());
		Assert.True(Engine.Scene().First(g => g.name == "Shell").transform.position.z > 2.2f);
		Run(0.5f);
		Engine.Press(KeyCode.Space);
		Run(0.02f);
		// After the clip a press fires a second shell; 0.6 s later the first, at its 1 s lifetime,
		// is gone.
		Assert.Equal(2, Shells());
		Run(0.6f);
		Assert.Equal(1, Shells());

		tank.transform.rotation = Quaternion.Euler(0, 90, 0); // turned, the side step follows its right
		Vector3 before = tank.transform.position;
		Engine.Press(KeyCode.A);
		Run(0.02f);
		// Turned 90 degrees, forward is +x and right is -z: the frame's 0.1 forward plus the
		// 2-unit step give (0.1, 0, -2).
		Assert.Equal(before + new Vector3(0.1f, 0, -2), tank.transform.position);
	}

	[Fact]
	public void J23_TrailLightLoopAndPush()
	{
		Level l = Level.Build();
		Run(0.04f);
		Trail trail = TrailObj.Instance.trail;
		int laid = trail.Points.Count;
		Run(0.1f);
		// The trail lays no points until ActiveTrail; then 5 frames add 5 points, and after
		// DeactiveTrail the count stops growing.
		Assert.Equal(laid, trail.Points.Count);
		TrailObj.Instance.ActiveTrail();
		Run(0.1f);
		Assert.Equal(laid + 5, trail.Points.Count);
		TrailObj.Instance.DeactiveTrail();
		Run(0.1f);
		Assert.Equal(laid + 5, trail.Points.Count);

		GameObject flash = Level.Obj("Flash");
		Light light = flash.AddComponent<Light>();
		flash.AddComponent<lightScript>();
		Run(0.04f);
		// The flash's light is between 6 and 7 after 2 frames, and the object is destroyed by 0.64
		// s.
		Assert.InRange(light.intensity, 6, 7);
		Run(0.6f);
		Assert.False(flash);

		GameObject effect = Engine.Prefab(Level.Obj("Spark"));
		loopScript loop = Level.Obj("Loop").AddComponent<loopScript>();
		loop.chosenEffect = effect; loop.loopTimeLimit = 0.5f;
		Run(0.02f);
		GameObject first = Engine.Scene().Single(g => g.name == "Spark");
		Run(0.5f);
		// After loopTimeLimit 0.5 s the first copy is destroyed and a single new one exists.
		Assert.False(first);
		Assert.Single(Engine.Scene(), g => g.name == "Spark");

		// the player walks into an "Enemy"; its controller, pushed by RTSControl, meets a crate
		GameObject enemy = Level.Obj("Enemy", null, 0, 0.5f, 0.9f);
		enemy.AddComponent<CharacterController>();
		enemy.AddComponent<ImpactReceiver>();
		GameObject box = Level.Obj("Crate", null, 0, 0.5f, 1.95f);
		Level.Box<BoxCollider>(box, false);
		Rigidbody body = box.AddComponent<Rigidbody>();
		Engine.SetAxis("Vertical", 1);
		Run(0.1f);
		// The push leaves the crate moving at 2 along +z; once it is kinematic with zero velocity,
		// it stays at zero.
		Assert.Equal(new Vector3(0, 0, 2), body.velocity);
		Assert.True(box.transform.position.z > 1.95f);
		body.velocity = Vector3.zero;
		body.isKinematic = true;
		Run(0.1f);
		Assert.Equal(Vector3.zero, body.velocity);
	}
}
