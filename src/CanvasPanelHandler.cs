/*
 * Exposes its last-awakened instance statically, alongside a difficulty-loading object.
 */
using UnityEngine;

public class CanvasPanelHandler : MonoBehaviour {

	public static CanvasPanelHandler Instance;
	public GameObject DifficultyLevelLoading;

	void Awake () {
		Instance = this;
	}
}
