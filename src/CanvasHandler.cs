using UnityEngine;

public class CanvasHandler : MonoBehaviour {

	// Set when the settings button is pressed in game.
	public static bool Setting_bool;
}
