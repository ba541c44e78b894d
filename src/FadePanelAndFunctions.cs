using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Counts down time, then keeps raising the panel's alpha.
/// </summary>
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


            // Alpha only goes up after the countdown, so this is reached only if it was already at
            // or below 0.
            if (Temp.a <= 0)
            {
                if (LoadingToMenu == true)
                {
                    SceneManager.LoadScene("MainMenu");
                }


            }
        }


    }
}
