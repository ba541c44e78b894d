/*
 * Waits out a countdown, then raises a UI Image's alpha at Speed per second and, once it is
 * opaque, loads MainMenu if LoadingToMenu is set. For example, Speed 0.5 and time 1 give a 2 s
 * wait, then a 2 s fade from alpha 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FadePanelAndFunctions : MonoBehaviour {

    public float Speed;
    public bool LoadingToMenu;
    public float time;
    public Image Panel;
    Color Temp;

    void Update()
    {
        time = time - Speed * Time.deltaTime;

        if (time <= 0)
        {
            Temp = Panel.color;
            Temp.a = Temp.a + Speed * Time.deltaTime;
            Panel.color = Temp;


            // Once the panel is fully faded in, the menu is loaded.
            if (Temp.a >= 1)
            {
                if (LoadingToMenu == true)
                {
                    SceneManager.LoadScene("MainMenu");
                }


            }
        }


    }
}
