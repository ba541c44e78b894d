/*
 * Types a list of instruction strings one after another into a UI text. The first string appears
 * once the "InstructionOf" clip's length has passed. Each OK press shows the next string. After
 * the last string, the clip plays again and both objects are deactivated once it ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionScript : MonoBehaviour {
	public GameObject InstructionText;
	public GameObject OkButton;
	public string[] Text;
	int Counter;
	// Use this for initialization
	TypeWriterEffect typeWriter; 
	void Start () {
		InstructionText.transform.parent.gameObject.SetActive (true);
		InstructionText.GetComponent <Text> ().text = string.Empty;
		typeWriter = GetComponent <TypeWriterEffect> ();
		// The OK listener is only added when the parent is active at Start.
		if(transform.parent.gameObject.activeInHierarchy)
		{
			Button button = OkButton.GetComponent<Button>();
			button.onClick.AddListener(OkButton_Function);
		}

		Invoke ("FirstStatementText",OkButton.transform.parent.GetComponent <Animation> ().GetClip("InstructionOf").length);
	}
	void FirstStatementText(){
		// Text needs at least one entry, or this throws.
		typeWriter.ShowText (Text[0],InstructionText.GetComponent <Text>());
	}
	public void OkButton_Function()
	{ 
		SoundEffectsHelper.Instance.ButtonClickSoundEffect ();
		Counter++;
		// Example: with three strings, two presses show strings 2 and 3, and the third press
		// closes the panel.
		if (Counter < Text.Length) {
			
			typeWriter.ShowText (Text[Counter],InstructionText.GetComponent <Text>());

		} else {
			OkButton.transform.parent.GetComponent <Animation> ().Play ("InstructionOf");
			Invoke ("DeactiveObj", OkButton.transform.parent.GetComponent <Animation> ().GetClip("InstructionOf").length);


		}
	}
	void DeactiveObj(){ 
		OkButton.transform.parent.gameObject.SetActive (false);
		transform.gameObject.SetActive (false);
	}
}
