/*
 * Sounds an alarm by enabling the attached AudioSource, then calls the game-over handler two
 * seconds later.
 */
using UnityEngine;

public class AlarmScript : MonoBehaviour {
    public static AlarmScript Instance;

    void Start()
    {
        Instance = this;
    }

    public void Alarm()
    {
        GetComponent<AudioSource>().enabled = true;
        Invoke("GameOver", 2f);
    }

    void GameOver()
    {
        GameOverAndCompleteHandler.Instance.GameOverFunc();
    }
}
