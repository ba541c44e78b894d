/*
 * Gathers the UI button handlers for menus and gameplay and reaches other scripts through their
 * static Instance fields. Pause and Resume mirror each other: they set Time.timeScale,
 * AudioListener.volume, minimap objects and pause panels in opposite directions. Closing a child
 * panel plays its "ChildMainPanelOf" animation and then deactivates it in a coroutine once the
 * clip's length has passed. Choices such as difficulty, Snow/Hill and the level to load persist in
 * PlayerPrefs for later scenes to read.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ButtonScript : MonoBehaviour
{
	public GameObject[] PausePanel;
	public GameObject LevelCompletePanel;
	public GameObject GameOverPanel;
	public GameObject LoadingPanel;
	public GameObject LoadingPanel2;
	public GameObject RateUsPanel;
	public GameObject BannerAdMenuPanel;
	public GameObject WatchAddButton;
	public GameObject StorePanel;
	public GameObject QuitPanel;
	public GameObject SettingPanel;
	public GameObject HelmetAndArmorPanel;
	private bool ControlButtonIsPressed;
	public GameObject[] MiniMapObj;
	
	
	/// <summary>
	/// Set in Awake, so the last ButtonScript to wake is the one other scripts call.
	/// </summary>
	public static ButtonScript Instance;
	
	void Awake()
	{
		Instance = this;
		// Time.timeScale carries across scene loads, so a scene entered after Pause would
		// otherwise start frozen.
		Time.timeScale = 1;
	}
	
	
	void Start()
	{
		if (PlayerPrefs.GetInt("RemoveADDS")!=1) 
		{
			
		}
		
		Time.timeScale = 1;
		// Requests an interstitial up front so Pause's fallback ShowInterstitial can have one
		// loaded.
		GoogleMobileAdsScript.Instance.RequestInterstitial();
		
		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID",0);
	}
	
	void Update()
	{
		// Escape, which is also the Android back key, loads the Loading scene from any state,
		// including while paused.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("Loading");
		}
	}
	
	
	public void WatchAdd()
	{
	}
	
	
	public void RwardedVideoButton()
	{
		
	}
	
	/// <summary>
	/// Functions Of Buttons
	/// </summary>
	public void NoAds()
	{
		if (PlayerPrefs.GetInt("RemoveADDS")!=1) 
		{
			print("BUY ADS");
		}
	}
	
	public void HelmetAndArmorButton()
	{
		HelmetAndArmorPanel.gameObject.SetActive(true);
	}
	
	public void No_RateUs()
	{
		RateUsPanel.GetComponent<Animation>().Play("ChildMainPanelOf");
		
		// Starts the coroutine by name with the panel as its single argument. It waits out the
		// close animation before hiding the panel, so the animation can finish playing.
		StartCoroutine("DeactiveChildMainMenuPanels", RateUsPanel);
		
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
	}
	
	public void PlayButton()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
	}
	
	public void Quit()
	{
		PlayerPrefs.SetInt("Starta",0);
		PlayerPrefs.SetInt("StartApp",0);
		
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		QuitPanel.gameObject.SetActive(true);
		
		Heyzap.HZInterstitialAd.Show();
	}
	
	public void Quit_Yes()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		
		Application.Quit();
	}
	
	public void Quit_No()
	{
		QuitPanel.GetComponent<Animation>().Play("ChildMainPanelOf");
		
		StartCoroutine("DeactiveChildMainMenuPanels", QuitPanel);
		
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
	}
	
	public void RateUsMenu()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		RateUsPanel.gameObject.SetActive(true);
	}
	public void BannerAdMenu()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		BannerAdMenuPanel.gameObject.SetActive(true);
	}
	
	public void MainMenu()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		
		Time.timeScale = 1;
		
		if (PlayerPrefs.GetInt("RemoveADDS")!=1) 
		{
		}
        // Cleared so the main menu opens on its main canvas rather than on level selection; index
        // 0 is the first scene in the build list.
        BackButtonAccordingToScene.EnableSelectLevel = false;
        Application.LoadLevelAsync(0);
	}
	
	public void Retry()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		
		if (PlayerPrefs.GetInt("RemoveADDS")!=1) 
		{
		}
		// An unassigned or destroyed GameObject converts to false, so LoadingPanel is preferred
		// and LoadingPanel2 is shown only when LoadingPanel is missing.
		if(LoadingPanel)
		{
			LoadingPanel.gameObject.SetActive(true);
		}
		else if(LoadingPanel2)
		{
			LoadingPanel2.gameObject.SetActive(true);
		}
		
		
		// Restored before the reload because the reloaded scene inherits the time scale.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	
	public void LevelSelection()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		Application.LoadLevelAsync("LevelSelection");
	}
	
	public void No()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
	}
	
	public void Resume()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		AudioListener.volume = 1;
		
		if (PlayerPrefs.GetInt("RemoveADDS")!=1) 
		{
		}
		
		Active_MiniMap();
		
		Time.timeScale = 1;
		Deactive_PausePanel();
	}
	
	public void Pause()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		AudioListener.volume = 0;
		
		if (PlayerPrefs.GetInt("RemoveADDS")!=1) 
		{
			// Shows a Unity Ads ad if one is ready; otherwise it shows the AdMob interstitial and
			// immediately requests another, because a shown interstitial cannot be shown again.
			if (Advertisement.IsReady())
			{
				Advertisement.Show();
			}
			else
			{
				GoogleMobileAdsScript.Instance.ShowInterstitial();
				GoogleMobileAdsScript.Instance.RequestInterstitial();
			}
		}
		
		
		
		Deative_MiniMap();
		
		Active_PausePanel();
		
		// Freezing comes last, after the ad and panels have been triggered.
		Time.timeScale = 0;
	}
	
	public void SettingButton()
	{
		// Invoke uses scaled time, so at timeScale 1 the two methods run 1 and 2 seconds later.
		// PauseForSetting freezes the game only if ControlButtonIsPressed is still false by then.
		ControlButtonIsPressed = false;
		Invoke("DisableRCCControlButton",1);
		Invoke("PauseForSetting",2);
		
		
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		CanvasHandler.Setting_bool = true;
	}
	
	public void RateUsButton()
	{
		PlayerPrefs.SetInt("UserRateIt",1);
		
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sample.game");
		RateUsPanel.gameObject.SetActive(false);
	}
	
	public void YesBannerAdd()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.other.game");
		BannerAdMenuPanel.SetActive(false);
	}
	
	public void NoBannerAdd()
	{
	
		BannerAdMenuPanel.GetComponent<Animation>().Play("ChildMainPanelOf");
		
		StartCoroutine("DeactiveChildMainMenuPanels", BannerAdMenuPanel);
		
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
	}
	
	public void VisitStorePanel()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		StorePanel.GetComponent<Animation>().Play("ChildMainPanelOn");
		StorePanel.gameObject.SetActive(true);
	}
	
	public void No_VisitStore()
	{
		StorePanel.GetComponent<Animation>().Play("ChildMainPanelOf");
		
		StartCoroutine("DeactiveChildMainMenuPanels", StorePanel);
		
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
	}
	
	public void Yes_VisitStore()
	{
		StorePanel.gameObject.SetActive(false);
		Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
	}
	
	public void SnowButton()
	{
		// Snow and Hill are kept mutually exclusive: each button writes 1 to its own key and 0 to
		// the other.
		PlayerPrefs.SetInt("Snow",1);
		PlayerPrefs.SetInt("Hill",0);
	}
	
	public void HillButton()
	{
		PlayerPrefs.SetInt("Snow",0);
		PlayerPrefs.SetInt("Hill",1);
	}
	
	public void ModeBackButton()
	{
	}
	
	
	
	public void PanelAd(string ad)
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		// Opens whatever URL the button passes as its string argument.
		Application.OpenURL(ad);
	}
	
	void PauseForSetting()
	{
		if(!ControlButtonIsPressed)
		{
			Time.timeScale = 0;
		}
	}
	
	
	/// <summary>
	/// Other Functions
	/// </summary>
	
	
	public void GameOverFunc()
	{
		// Delayed 2 seconds in scaled time; if timeScale is 0 the call waits until time runs
		// again.
		Invoke("GameOver",2f);
	}
	
	IEnumerator DeactiveChildMainMenuPanels(GameObject thisPanel)
	{
		// Waits the length of StorePanel's "ChildMainPanelOf" clip for whichever panel is closing,
		// so StorePanel must hold that clip even when another panel is being closed.
		// WaitForSeconds also uses scaled time.
		yield return new WaitForSeconds( StorePanel.GetComponent<Animation>().GetClip("ChildMainPanelOf").length );
		
		thisPanel.gameObject.SetActive(false);
	}
	
	void GameOver()
	{
		if (PlayerPrefs.GetInt("RemoveAds")!=1) 
		{
		}
		GameOverPanel.gameObject.SetActive(true);
		
		Time.timeScale = 1;
	}
	
	public void NextButton()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		
		if (PlayerPrefs.GetInt("RemoveADDS")!=1) 
		{
		}
		
		// Written before the load, so the value is already saved when the MainMenu scene starts.
		PlayerPrefs.SetInt("PanelNumber",4);
		
		Application.LoadLevel("MainMenu");
	}
	
	
	public void Active_MiniMap()
	{
		for(int i = 0; i < MiniMapObj.Length;i++)
		{
			// Null slots are skipped so unassigned array entries do not throw.
			if(MiniMapObj[i] != null)
			{
				MiniMapObj[i].gameObject.SetActive(true);
			}
		}
	}
	
	public void Deative_MiniMap()
	{
		for(int i = 0; i < MiniMapObj.Length;i++)
		{
			if(MiniMapObj[i] != null)
			{
				MiniMapObj[i].gameObject.SetActive(false);
			}
		}
	}
	
	public void Active_PausePanel()
	{
		for(int i = 0; i < PausePanel.Length;i++)
		{
			// Null entries are skipped here and in Deactive_PausePanel.
			if(PausePanel[i] != null)
			{
				PausePanel[i].gameObject.SetActive(true);
			}
		}
	}
	
	public void Deactive_PausePanel()
	{
		for(int i = 0; i < PausePanel.Length;i++)
		{
			if(PausePanel[i] != null)
			{
				PausePanel[i].gameObject.SetActive(false);
			}
		}
	}
	
	public void Easy()
	{
		// Easy, Medium and Hard store difficulty 0, 1 and 2, show the loading panel, and load the
		// scene named under LevelName, which must have been stored earlier.
		PlayerPrefs.SetInt("FirstTime",1);
		
		PlayerPrefs.SetInt("DifficultyLevel",0);
		CanvasPanelHandler.Instance.DifficultyLevelLoading.gameObject.SetActive(true);
		Application.LoadLevel(PlayerPrefs.GetString("LevelName"));
	}
	
	public void Medium()
	{
		PlayerPrefs.SetInt("FirstTime",1);
		
		PlayerPrefs.SetInt("DifficultyLevel",1);
		CanvasPanelHandler.Instance.DifficultyLevelLoading.gameObject.SetActive(true);
		Application.LoadLevel(PlayerPrefs.GetString("LevelName"));
	}
	
	public void Hard()
	{
		PlayerPrefs.SetInt("FirstTime",1);
		
		PlayerPrefs.SetInt("DifficultyLevel",2);
		CanvasPanelHandler.Instance.DifficultyLevelLoading.gameObject.SetActive(true);
		Application.LoadLevel(PlayerPrefs.GetString("LevelName"));
	}
	
	public void Easy_Setting()
	{
		// The _Setting variants store only the difficulty and stay in the current scene.
		PlayerPrefs.SetInt("DifficultyLevel",0);
	}
	
	public void Medium_Setting()
	{
		PlayerPrefs.SetInt("DifficultyLevel",1);
	}
	
	public void Hard_Setting()
	{
		PlayerPrefs.SetInt("DifficultyLevel",2);
	}
	
	public void SettingButton_MainMenu()
	{
		SettingPanel.gameObject.SetActive(true);
	}
	
	public void SettingButton_MainMenu_Select()
	{
		SettingPanel.gameObject.SetActive(false);
	}
}
