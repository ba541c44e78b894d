using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Types a string into a Text one character at a time; a new call replaces the one running.
/// </summary>
public class TypeWriterEffect : MonoBehaviour {

	const float Delay = 0.03f;
	string message;
	Text target;

	public void ShowText (string text, Text textObj) {
		StopAllCoroutines ();
		message = text;
		target = textObj;
		target.text = "";
		StartCoroutine ("TypeText");
	}

	IEnumerator TypeText () {
		foreach (char letter in message) {
			target.text += letter;
			yield return new WaitForSeconds (Delay);
		}
	}
}
