/*
 * Re-enables StagesEnables1 on both assigned objects every frame, undoing any disabling since the
 * previous frame.
 */
using UnityEngine;

public class EnableStagesScript : MonoBehaviour {
	
	public GameObject EnableScript;
	public GameObject EnableScript2;
	
	void Update () {

		EnableScript.GetComponent<StagesEnables1> ().enabled = true;
		EnableScript2.GetComponent<StagesEnables1> ().enabled = true;
	
	}
}
