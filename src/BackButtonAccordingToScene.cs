/*
 * Turns a mouse press over this object's GUITexture into back navigation, chosen by inspector
 * flags. One flag swaps menu panels in place. Another sets the static EnableSelectLevel and
 * reloads MainMenu, where DisableEnableAccordingToBackButton reads it in Awake.
 */
using UnityEngine;

public class BackButtonAccordingToScene : MonoBehaviour {
	
	public bool SelectLevel_To_Main;
	public bool ChingchiSelection_To_SelectLevel;
	public bool LanguageSelection_To_ChingchiSelection;
	
	public GameObject MainCanvas;
	public GameObject Loading;
	public GameObject MainPanel;
	public GameObject SelectLevelPanel;

    public static bool EnableSelectLevel;

    void Start()
    {
        // Reset on every scene start, after every Awake has read it, so only a back press made
        // just before loading carries into the menu.
        EnableSelectLevel = false;
    }
    void Update () {
		if(SelectLevel_To_Main)
		{
			// GetMouseButton stays true every frame the button is held, so a branch runs
			// repeatedly while pressed; the flags are independent, so more than one branch can run
			// in a frame.
			if(Input.GetMouseButton(0) && GetComponent<GUITexture>().HitTest(Input.mousePosition))
			{
				MainCanvas.gameObject.SetActive(true);
				Loading.gameObject.SetActive(false);
				SelectLevelPanel.gameObject.SetActive(false);
				MainPanel.gameObject.SetActive(true);
			}
		}
		if(ChingchiSelection_To_SelectLevel)
		{
			if(Input.GetMouseButton(0) && GetComponent<GUITexture>().HitTest(Input.mousePosition))
			{
                EnableSelectLevel = true;
                Application.LoadLevel("MainMenu");
			}
        }
		if(LanguageSelection_To_ChingchiSelection)
		{
			if(Input.GetMouseButton(0) && GetComponent<GUITexture>().HitTest(Input.mousePosition))
			{
			}
        }
        
    }
}
