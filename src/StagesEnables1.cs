using UnityEngine;

/// <summary>
/// Shows the level-selection stages: the first always, each next one once the level before it is
/// completed.
/// </summary>
public class StagesEnables1 : MonoBehaviour {

	public GameObject[] Stages;

	void Update () {
		for (int i = 0; i < Stages.Length; i++) {
			Stages [i].SetActive (i == 0 || PlayerPrefs.GetInt ("Level" + i + "Completed") == 1);
		}
	}
}
