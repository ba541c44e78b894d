/*
 * Restores normal time on start. DisableLoadingPanelFunc shows MainMenu and hides this object's
 * parent.
 */
using UnityEngine;

public class DisableLoadingPanel : MonoBehaviour {
	public GameObject MainMenu;
	void Start () {

		Time.timeScale = 1;
		
	}
	
	public void DisableLoadingPanelFunc()
	{
		MainMenu.SetActive(true);
		transform.parent.gameObject.SetActive(false);
		
	}
	
	void LoadInterstitial()
	{

	}

}
