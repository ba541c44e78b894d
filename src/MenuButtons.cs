using UnityEngine;

public class MenuButtons : MonoBehaviour {

	// Read and cleared by NextButtonIsPressed, which then opens level selection.
	public static bool NextButtonIsPressed;

	public void NextButton () {
		NextButtonIsPressed = true;
	}
}
