/*
 * Ends a level: GameOverFunc and GameCompleteFunc each show an ad, mute audio, hide the listed
 * gameplay objects and show their result panel. The completion path also stores a per-level
 * completion flag in PlayerPrefs. After either call, Update fades the result canvas in and the
 * listed objects out every frame. Instance is assigned in Start, so it is only usable once this
 * component has started.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using Facebook.Unity;

public class GameOverAndCompleteHandler : MonoBehaviour {

    public GameObject GameOver;
    public GameObject GameComplete;

	public GameObject RateUsPanel;

    public GameObject[] GameObjectsWhichYouWantTo_Disable;

	public static GameOverAndCompleteHandler Instance;

	bool StartFading;
    void Update()
    {
       
        if (StartFading == true )
        {
            FadeOut();
        }
    }

    void Start()
    {
		// AudioListener.volume is a global setting, so it is restored here after a previous end
		// screen set it to 0.
		AudioListener.volume = 1f;
        // BUG ...AUDIO VOLUME basically audio volume was not tun on...so it create audio in emergency situation
		Instance = this;

		//Interstitial ADS
		GoogleMobileAdsScript.Instance.RequestInterstitial ();
    }

    public void GameOverFunc()
    {
		// Unity Ads is preferred; otherwise the GoogleMobileAdsScript interstitial is shown and
		// the next one requested.
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else {
			GoogleMobileAdsScript.Instance.ShowInterstitial ();
			GoogleMobileAdsScript.Instance.RequestInterstitial ();
		}
		AudioListener.volume = 0f;
        

        StartFading =true;

        //Deleting the objests should be disabled
        DisableObj();


		GameOver.transform.parent.gameObject.SetActive (true);
		GameOver.gameObject.SetActive(true);
    }
	//unity implementation
	public void ShowRewardedAd()
	{
		Debug.Log (Advertisement.IsReady ("rewardedVideo"));
		// If the rewardedVideo placement is not ready, the GoogleMobileAdsScript reward-based
		// video is used instead; the Unity callback only logs the outcome.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions {  resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else
		{
			GoogleMobileAdsScript.Instance.ShowRewardBasedVideo ();
			GoogleMobileAdsScript.Instance.RequestRewardBasedVideo ();
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

    public void GameCompleteFunc()
    {
		ShowRewardedAd ();
		AudioListener.volume = 0f;
        // Invoke with zero delay queues DisableObj instead of calling it, so the objects are
        // hidden after this method returns.
        Invoke ("DisableObj" , 0f);
        StartFading = true;

        // Completion is recorded for levels 1 to 10 only: LevelSelected 3 sets Level3Completed to
        // 1, and any other value records nothing.
        if (PlayerPrefs.GetInt("LevelSelected") == 1)
        {
            PlayerPrefs.SetInt("Level1Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 2)
        {
            PlayerPrefs.SetInt("Level2Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 3)
        {
            PlayerPrefs.SetInt("Level3Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 4)
        {
            PlayerPrefs.SetInt("Level4Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 5)
        {
            PlayerPrefs.SetInt("Level5Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 6)
        {
            PlayerPrefs.SetInt("Level6Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 7)
        {
            PlayerPrefs.SetInt("Level7Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 8)
        {
            PlayerPrefs.SetInt("Level8Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 9)
        {
            PlayerPrefs.SetInt("Level9Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 10)
        {
            PlayerPrefs.SetInt("Level10Completed", 1);
		} 


		GameComplete.transform.parent.gameObject.SetActive (true);
		GameComplete.gameObject.SetActive( true);
    }


    void OverPanel()
    {
        Destroy(GameOver.GetComponent<Image>());
        // The panel needs at least two children; child 1 is shown after the panel's Image is
        // destroyed.
        GameOver.transform.GetChild(1).gameObject.SetActive(true);

    }

    void CompletePanel()
    {
        Destroy(GameComplete.GetComponent<Image>());
        GameComplete.transform.GetChild(1).gameObject.SetActive(true);
    }

    public void DisableObj()
    {
        for (int i = 0; i < GameObjectsWhichYouWantTo_Disable.Length; i++)
        {
            GameObjectsWhichYouWantTo_Disable[i].gameObject.SetActive(false);
        }
    }

    public void FadeOut()
    {

        // Alpha moves 0.4 per second, so a canvas starting at 0 reaches 1 after 2.5 s.
        // GameComplete's parent and each listed object need a CanvasGroup, since this runs every
        // frame once StartFading is set.
        GameComplete.transform.parent.GetComponent<CanvasGroup>().alpha += 0.4f * Time.deltaTime;

        for (int i = 0; i < GameObjectsWhichYouWantTo_Disable.Length; i++)
        {
            GameObjectsWhichYouWantTo_Disable[i].GetComponent<CanvasGroup>().alpha -= 0.4f * Time.deltaTime;
        }

    }
}
