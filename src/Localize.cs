/*
 * Holds the current language name statically, "English" by default.
 */
using UnityEngine;

public class Localize : MonoBehaviour {

	public static string currentLanguage = "English";
}
