/*
 * On start, sets showPanels and stores ShowRateUsPanel as 0; it then writes STARTAPPADD as 1 every
 * frame.
 */
using UnityEngine;

public class ShowThePanels : MonoBehaviour {
	
	
	public static bool showPanels;
	
	void Start () {

		showPanels = true;
		PlayerPrefs.SetInt("ShowRateUsPanel", 0);
	}
	
	void Update () {

		PlayerPrefs.SetInt("STARTAPPADD", 1);
		
	}
}
