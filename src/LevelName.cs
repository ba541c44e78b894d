/*
 * At Awake, hides the main canvas and the minimap. Two seconds after Start, it fades its own
 * CanvasGroup by 0.4 alpha per second, taking about 2.5 s from full. When the alpha reaches zero,
 * it shows the level instruction, the main canvas and the minimap, then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelName : MonoBehaviour {
	public GameObject LevelInstruction;
	public GameObject CanvasMainObj;
	public GameObject MiniMap;
	// Use this for initialization
	void Awake () {
		CanvasMainObj.gameObject.SetActive (false);
		if (MiniMap)
			MiniMap.gameObject.GetComponent<CanvasGroup> ().alpha = 0;
	}
	CanvasGroup canvas;
	void Start () {
		canvas = GetComponent<CanvasGroup> ();
		// The Invoke string must match the method name "StartFadding" exactly.
		Invoke("StartFadding",2f);
	}
	bool StartFading;
	// Update is called once per frame
	void Update () {
		if (StartFading) {
			
			FadeIn ();
		}
	
	}
	void StartFadding(){StartFading = true;}
	public void  FadeIn ()
	{ 
		canvas.alpha -= 0.4f * Time.deltaTime;
		if (canvas.alpha <=0  ) {
			LevelInstruction.gameObject.SetActive (true);
			CanvasMainObj.gameObject.SetActive (true);
			if (MiniMap)
			{MiniMap.gameObject.GetComponent<CanvasGroup> ().alpha =1;}
			Destroy (gameObject);
		}
	 
	}
}
