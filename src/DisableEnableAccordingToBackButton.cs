/*
 * In Awake, an object named "Canvas" hides itself when EnableSelectLevel is set. Any other object
 * carrying this component shows itself when the flag is set and hides otherwise.
 */
using UnityEngine;

public class DisableEnableAccordingToBackButton : MonoBehaviour {

	void Awake () {
        if (gameObject.name == "Canvas")
        {
            if (BackButtonAccordingToScene.EnableSelectLevel)
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (BackButtonAccordingToScene.EnableSelectLevel)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
		
	}
	
	
}
