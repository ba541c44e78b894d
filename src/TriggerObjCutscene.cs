/*
 * Sets ObjectiveCompleteText's StatementTrigger the first time a Player-tagged collider enters,
 * and only when the saved LevelSelected value is 1; later entries do nothing.
 */
using UnityEngine;

public class TriggerObjCutscene : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player" && OnlyOnce && PlayerPrefs.GetInt("LevelSelected") == 1)
        {
            Invoke("TriggerCutscene", 0f);
            OnlyOnce = false;
        }
    }

    bool OnlyOnce = true;

    void TriggerCutscene()                      //TRIGGER CUT SCENES
    {
        ObjectiveCompleteText.Instance.StatementTrigger = true;
    }

   
}
