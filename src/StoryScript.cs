/*
 * Runs an intro camera sequence. It hides the listed objects, then moves CameraObj along each
 * Bezier curve in turn while showing the matching caption from TextString. When every curve is
 * done it shows the objects again and destroys its own GameObject. The MiniMapCanvas2D entry is
 * faded through its CanvasGroup alpha instead of being deactivated.
 */
using UnityEngine;

public class StoryScript : MonoBehaviour {

    public BezierCurve[] climpCurve;
    public GameObject CameraObj;
    public float speedModifier;
    private float percentage;
    public UnityEngine.UI.Text text;
    int Counter = 0;
    public GameObject[] GameObjectiveWhichYouWantToDisable;

    public string[] TextString;
    public Vector3[] TextPosition;

	// Use this for initialization
    void Awake()
    {
        DeactiveObj();
        text.text = TextString[Counter];
    }

	// Update is called once per frame
	void Update () 
    {
        if(Counter < climpCurve.Length)
        {
            float distanceSpeed = climpCurve[Counter].length;
            float time = 4f * speedModifier;
            float timeWillSpeedMultiply = time * Time.deltaTime;
            // Progress per frame is the distance covered divided by the curve length, so a curve
            // lasts length / (4 * speedModifier) seconds; a length of 20 with speedModifier 1
            // takes 5 seconds.
            float percentageDuration = timeWillSpeedMultiply / distanceSpeed;
            percentage = percentage + percentageDuration;

            if (percentage > 1.0f)
            {
                Counter++;
                
                // Counter has already advanced here, so TextString is read at indices 0 through
                // climpCurve.Length, and the last caption appears on the frame the final curve
                // ends.
                text.text = TextString[Counter];

                percentage = 0f;
            }

            else
            {
                Vector3 objectPosition = climpCurve[Counter].GetPointAt(percentage);

                CameraObj.transform.position = objectPosition;
            }
        }

        else
        {
            ActiveObj();
            Destroy(gameObject);
        }
	}


    void DeactiveObj()
    {
        for (int i = 0; i < GameObjectiveWhichYouWantToDisable.Length; i++)
        {


            if (GameObjectiveWhichYouWantToDisable[i].gameObject.name == "MiniMapCanvas2D")
            {
                GameObjectiveWhichYouWantToDisable[i].gameObject.GetComponent<CanvasGroup>().alpha = 0f;
            }

            else
            {
                GameObjectiveWhichYouWantToDisable[i].gameObject.SetActive(false);
            }
        }
    }


    void ActiveObj()
    {
        for (int i = 0; i < GameObjectiveWhichYouWantToDisable.Length; i++)
        {
            if (GameObjectiveWhichYouWantToDisable[i].gameObject.name == "MiniMapCanvas2D")
            {
                GameObjectiveWhichYouWantToDisable[i].gameObject.GetComponent<CanvasGroup>().alpha = 1f;
            }

            else
            {
                GameObjectiveWhichYouWantToDisable[i].gameObject.SetActive(true);
            }
        }
    }
}
