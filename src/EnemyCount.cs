/*
 * Counts the remaining enemies, starting from this object's child count, and reacts when none are
 * left. With KillAllEnemies set, it completes the level after two seconds. Otherwise, when the
 * saved LevelSelected is 2, it sets NoEnemiesLeft and switches off the player's colliders for a
 * short time.
 */
using UnityEngine;

public class EnemyCount : MonoBehaviour {

    public int Counter;
    public static EnemyCount Instance;
    public bool KillAllEnemies;
    public static bool NoEnemiesLeft;
    void Start()
    {
        Instance = this;

        Counter = 0;
        Counter =transform.childCount;
        NoEnemiesLeft = false;
    }

    public void ActiveObjectivePanel()
    {
        Invoke("DeactiveObjectivePanel", 2f);
    }

    void DeactiveObjectivePanel()
    {
    }

    public void DecreaseEnemy()
    {
        // Counting starts from childCount; with 3 children, the third call brings Counter to 0 and
        // enters the branch below.
        Counter--;
        if(Counter<=0)
        {
            if(KillAllEnemies)
            {
                Invoke("LevelComplete", 2f);
            }
            else if (PlayerPrefs.GetInt("LevelSelected") == 2)
            {
                NoEnemiesLeft = true;
                // Both player colliders are turned off, and EnablePlayerCollider turns them back
                // on 0.5 seconds later.
                RTSControl.Instance.GetComponent<CapsuleCollider>().enabled = false;
                RTSControl.Instance.GetComponent<CharacterController>().enabled = false;
                Invoke("EnablePlayerCollider", 0.5f);
            }
        }
    }

    void EnablePlayerCollider()
    {
        RTSControl.Instance.GetComponent<CapsuleCollider>().enabled = true;
        RTSControl.Instance.GetComponent<CharacterController>().enabled = true;
    }

    void LevelComplete()
    {
        GameOverAndCompleteHandler.Instance.GameCompleteFunc();
    }

}
