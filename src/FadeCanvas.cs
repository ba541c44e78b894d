/*
 * Drives a full-screen CanvasGroup transition between menu panels. Each activation fades the
 * canvas up to opaque and holds it for a countdown. Once StartFadeIn is set from outside, it fades
 * the canvas back down and performs whichever transition flag is set. Each finished transition
 * resets the component through OriginalState and deactivates the object, so reactivating it runs
 * the sequence again. An object named LoadingLevelSelection skips the fade-down and instead starts
 * loading the Level scene after the hold.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class FadeCanvas : MonoBehaviour {


    public float Speed;
	public	bool BeforeLoadingToLoading;

    public bool LoadingToMenu;
    public bool MenuToLevelSelection;
    public bool LevelSelectionToLoading;
    public bool LoadingToLevel;

    public float time;
    float defaulttime;
    private CanvasGroup canvas;

	private bool FadeOutBool = true;


	private Color Temp;

    public bool StartFadeIn;

    public GameObject Loading;
    public GameObject MainMenu;
    public GameObject LevelSelection;
    public GameObject LoadingLevel;


    void Start()
    {

		// Start runs once per component, so the inspector hold time is saved here for
		// OriginalState to restore on later activations.
		defaulttime = time;
		

		canvas = GetComponent<CanvasGroup>();
		FadeOutBool = true;
		gameObject.SetActive (true);

		//Interstitial ADS
		GoogleMobileAdsScript.Instance.RequestInterstitial ();

    }

    void Update()
    {
		if (FadeOutBool == true)
		{
			FadeOut ();

			if (canvas.alpha >= 1)
			{
				FadeOutBool = false;
			}
		}
		if (FadeOutBool == false)
		{

			// The hold counts down at Speed per second: with Speed 1 and time 2 the canvas stays
			// opaque for 2 s, after a 0.5 s fade-up at twice Speed.
			time -= Speed * Time.deltaTime;

			if (time <= 0f)
			{

				// We will check if the socipe is loading level or menu
				if (gameObject.name != "LoadingLevelSelection")
				{
					// Without StartFadeIn the canvas stays opaque indefinitely once the hold ends.
					if (StartFadeIn == true) {

						canvas.interactable = false;



						FadeIn ();

						if (canvas.alpha <= 0)
						{
							// Only the first set flag in this chain is acted on; any later flags
							// stay set for a following run.
							if (BeforeLoadingToLoading == true )
							{
								PlayerPrefs.SetInt("PanelNumber",0);

								SceneManager.LoadSceneAsync ("MainMenu");
								BeforeLoadingToLoading = false;
								OriginalState ();
								gameObject.SetActive (false);
							} else
							if (LoadingToMenu == true)
							{
								MainMenu.gameObject.SetActive (true);
								LoadingToMenu = false;
								OriginalState ();
								gameObject.SetActive (false);
							}else
							if ( MenuToLevelSelection == true )
							{

								LevelSelection.gameObject.SetActive (true);
								MenuToLevelSelection = false;
								OriginalState ();
								gameObject.SetActive (false);
							}else
							if (LevelSelectionToLoading == true)
							{
								if (Advertisement.IsReady ()) {
									Advertisement.Show ();
								} else {
									GoogleMobileAdsScript.Instance.ShowInterstitial ();
									GoogleMobileAdsScript.Instance.RequestInterstitial ();
								}
								LoadingLevel.gameObject.SetActive (true);
								LevelSelectionToLoading = false;
								OriginalState ();
								gameObject.SetActive (false);
							}
						}

					}


				} else
				// Level Ka ha main loading screen chalay ga
				{


					if (LoadingToLevel == true)
					{
						SceneManager.LoadSceneAsync ("Level");
						LoadingToLevel = false;
					}
				}

			}


		}

    }

    public void OriginalState()
    {
		FadeOutBool = true;

		time = defaulttime;
        StartFadeIn = false;
        canvas.alpha = 0f;

		canvas.interactable = true;

    }

    public void FadeIn()
    {
        canvas.alpha = canvas.alpha - Speed * Time.deltaTime;
    }
    public void FadeOut()
    {
        canvas.alpha = canvas.alpha + Speed * 2 * Time.deltaTime;
    }
}
