using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sends the game straight on to the "Control" scene as soon as it loads.
/// </summary>
public class LevelSelectedLoading : MonoBehaviour {

	// Use this for initialization
	void Start () {
		print ("Level Selected Loading");
		SceneManager.LoadScene("Control");

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
