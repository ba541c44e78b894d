/*
 * Shows up to three rounds of objective dialogue (Text, Text2, Text3) one line at a time through
 * TypeWriterEffect. Setting StatementTrigger makes Update call start() once. start() hides the
 * listed objects, plays "StatementOn" and types the first line of the round chosen by
 * CounterStatement. NextButton advances through the lines. After the round's last line it plays
 * "StatementOf" and may complete the game, then clears that round's array, moves to the next round
 * and restores the hidden objects. The button shows OkTexture from one second after the last line
 * appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveCompleteText : MonoBehaviour {
	public GameObject TextObj;
	public GameObject NextButtonObj;
	public string[] Text;
	public string[] Text2;
	public string[] Text3;
	/// <summary>
	/// Index of the line shown within the current round, reset to 0 by start().
	/// </summary>
	[HideInInspector] public int Counter;
	/// <summary>
	/// Selects the round: 0 uses Text, 1 uses Text2, 2 uses Text3.
	/// </summary>
	[HideInInspector] public int CounterStatement;
	TypeWriterEffect typeWriter; 
	public GameObject[] ObjectWhichYouWantToDisable;

	public Sprite OkTexture;
	public Sprite DefaultTexture;

	public bool StatementTrigger;
	public static ObjectiveCompleteText Instance;
	bool Write =true;
	public bool GameComplete;

	// Use this for initialization
	void Start () {
		Instance = this;

		if(transform.parent.gameObject.activeInHierarchy)
		{	
			print ("EVENT CALLED");
			Button button = NextButtonObj.GetComponent<Button>();
			button.onClick.AddListener(NextButton);
		}
	}

	/// <summary>
	/// Unity does not call this lowercase start; it runs only when Update sees StatementTrigger.
	/// </summary>
	void start () {
		
		NextButtonObj.GetComponent<Image> ().sprite = DefaultTexture;
		Counter = 0;
		NextButtonObj.transform.parent.parent.gameObject.SetActive (true);
		for(int i=0;i<ObjectWhichYouWantToDisable.Length;i++)
		{
			// The object named MiniMapCanvas2D stays active and only its Canvas is switched off.
			if (ObjectWhichYouWantToDisable [i].gameObject.name == "MiniMapCanvas2D") {
				
				ObjectWhichYouWantToDisable [i].GetComponent <Canvas> ().enabled = false;

			} else {
				
				ObjectWhichYouWantToDisable [i].gameObject.SetActive (false);
			}
		}
		OnAnimation ();
		typeWriter = GetComponent <TypeWriterEffect> ();
		TextObj.GetComponent <Text> ().text = " ";
		if (CounterStatement == 0 && Text!=null) {
			typeWriter.ShowText (Text[Counter],TextObj.GetComponent <Text>());

		} else if (CounterStatement == 1 && Text2 !=null) {
			
			typeWriter.ShowText (Text2[Counter],TextObj.GetComponent <Text>());

		} else if (CounterStatement == 2 && Text3 !=null){
			
			typeWriter.ShowText (Text3[Counter],TextObj.GetComponent <Text>());
		}
		// Any CounterStatement above 1 selects Text3 here.
		string[] round = CounterStatement == 0 ? Text : CounterStatement == 1 ? Text2 : Text3;
		// A one-line round never reaches the Counter == length-1 check in NextButton after a
		// press, so the OK sprite is scheduled here instead.
		if (round != null && round.Length == 1) {
			Invoke ("ChangeTexture", 1f);
		}

		StringForSpeaking ();
	}

	// Update is called once per frame
	void Update () {
		if (StatementTrigger) {
			start ();
			StatementTrigger = false;
		}
	}
	public void StringForSpeaking(){
	
		
		if (Localize.currentLanguage == "English") {
			print ("English");
		}

	}
	public void NextButton()
	{ 
		SoundEffectsHelper.Instance.ButtonClickSoundEffect ();
		SimpleJoystick.Instance.Disable ();
		Counter++;
		int length=0;
		// A null array leaves length at 0, so the next press goes straight to the closing branch.
		if (CounterStatement == 0 && Text!=null) {
			length = Text.Length;

		} else if(CounterStatement == 1 && Text2 !=null) {

			length = Text2.Length;

		} else if (CounterStatement == 2 && Text3 !=null){

			length = Text3.Length;
		}

		if (Counter < length) {
			
			if (CounterStatement == 0) {
				typeWriter.ShowText (Text[Counter],TextObj.GetComponent <Text>());
			} else if (CounterStatement == 1) {
				typeWriter.ShowText (Text2[Counter],TextObj.GetComponent <Text>());
			} else if (CounterStatement == 2) {
				typeWriter.ShowText (Text3[Counter],TextObj.GetComponent <Text>());
			}
		} else {
			OffAnimation ();
			print ("Text2.length: "+(Text2 != null ? Text2.Length : 0));
			// After round 0, the game completes only if Text2 is empty and GameComplete is set.
			if(CounterStatement == 0 && Text2.Length <= 0) {
				print ("GameComplete");
				if (GameComplete) {
					GameOverAndCompleteHandler.Instance.GameCompleteFunc ();
				}
			} else if(CounterStatement == 1 && Text3.Length <= 0 && GameComplete) {
				
				GameOverAndCompleteHandler.Instance.GameCompleteFunc ();
			} else if(CounterStatement == 2 && GameComplete) {

				GameOverAndCompleteHandler.Instance.GameCompleteFunc ();
			}
			// Nulling the finished array makes a later start() for that round type nothing and
			// NextButton treat its length as 0.
			if(CounterStatement == 0 )
				Text = null;
			else if(CounterStatement == 1 )
				Text2 = null;
			else if(CounterStatement == 2 )
				Text3 = null;


			CounterStatement++; 
			for(int i=0;i<ObjectWhichYouWantToDisable.Length;i++)
			{
				if (ObjectWhichYouWantToDisable [i].gameObject.name == "MiniMapCanvas2D") {

					ObjectWhichYouWantToDisable [i].GetComponent <Canvas> ().enabled = true;

				} else {

					ObjectWhichYouWantToDisable [i].gameObject.SetActive (true);
				}
			}
		}
		if (Counter == length-1) {
			Invoke ("ChangeTexture", 1f);
		}
	}
	void ChangeTexture()
	{
		NextButtonObj.GetComponent<Image> ().sprite = OkTexture;
	}
	public void OnAnimation()
	{
		NextButtonObj.transform.parent.parent.GetComponent <Animation> ().Play ("StatementOn");


	}
	public void OffAnimation()
	{
		NextButtonObj.transform.parent.parent.GetComponent <Animation> ().Play ("StatementOf");

	}
}
