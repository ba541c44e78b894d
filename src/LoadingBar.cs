/*
 * Fills an Image over time. At 80% it shows one interstitial unless RemoveADDS is 1; once full, it
 * starts the grandparent FadeCanvas's fade-in.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour {
	public Image loadingbar;
	public float speed;
	bool OnlyOnce = true;
	
	void Awake()
	{
		GoogleMobileAdsScript.Instance.RequestInterstitial();
		loadingbar.fillAmount = 0;
	}
	
	void Start () {

	}
	
	void Update () {

		// Image clamps fillAmount to 0–1. For example, with speed 0.5 the bar reaches 0.8 after
		// 1.6 seconds and 1 after 2 seconds.
		loadingbar.fillAmount += speed * Time.deltaTime;
		
		if(loadingbar.fillAmount >= 0.8 && OnlyOnce)
		{
			if (PlayerPrefs.GetInt("RemoveADDS")!=1) 
			{
				print(1);
				GoogleMobileAdsScript.Instance.ShowInterstitial();
				GoogleMobileAdsScript.Instance.RequestInterstitial();
			}

			OnlyOnce = false;
		}
		
		if(loadingbar.fillAmount >= 1)
		{
			transform.parent.parent.GetComponent<FadeCanvas>().time = 0;
			transform.parent.parent.GetComponent<FadeCanvas>().StartFadeIn = true;
		}
	}
}
