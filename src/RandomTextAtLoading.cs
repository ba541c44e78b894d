/*
 * Shows a random gameplay hint on this object's UI Text and replaces it every two seconds,
 * starting at once.
 */
using UnityEngine;

public class RandomTextAtLoading : MonoBehaviour {

	// Use this for initialization
	void Start () {
        InvokeRepeating("RandomText", 0f, 2f);
	}

    void RandomText()
    {
        // Range's upper bound is exclusive for ints, so choose runs from 0 to 4, one value per
        // hint, and the same hint can be picked twice in a row.
        int choose = Random.Range(0, 5);

        if (choose == 0)
        {
            GetComponent<UnityEngine.UI.Text>().text = "Hint : Use stealth attack for instant kill.";
        }

        else if (choose == 1)
        {
            GetComponent<UnityEngine.UI.Text>().text = "Hint : Rotate Camera by dragging finger on screen.";
        }

        else if (choose == 2)
        {
            GetComponent<UnityEngine.UI.Text>().text = "Hint : You can change control any time by going to setting.";
        }

        else if(choose == 3)
        {
            GetComponent<UnityEngine.UI.Text>().text = "Hint : You can change aim sensitivity.";
        }

        else if (choose == 4)
        {
            GetComponent<UnityEngine.UI.Text>().text = "Hint : Use Stealth attack to remain undetected by other enemies.";
        }
    }

}
