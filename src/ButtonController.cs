using UnityEngine;

/// <summary>
/// Holds the on-screen buttons that other scripts show and hide.
/// </summary>
public class ButtonController : MonoBehaviour {

	public static ButtonController Instance;
	public GameObject StealthKillObj;

	void Awake () {
		Instance = this;
	}
}
