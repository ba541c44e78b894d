/*
 * The first time MenuButtons.NextButtonIsPressed is seen set, swaps MainCanvas for LevelSelection
 * and clears the flag so the swap runs once.
 */
using UnityEngine;

public class NextButtonIsPressed : MonoBehaviour {
	
	public GameObject MainCanvas;
	public GameObject LevelSelection;
	bool Once = true;
	
	void Start () {

	}
	
	void Update () {

		if(Once && MenuButtons.NextButtonIsPressed)
		{
			MainCanvas.SetActive(false);
			LevelSelection.SetActive(true);
			Once = false;
			MenuButtons.NextButtonIsPressed = false;
		}
	}
}
