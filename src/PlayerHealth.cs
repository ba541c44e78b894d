/*
 * Tracks player health as a UI image's fill amount and handles death. DamagePlayer lowers the
 * fill, and when it reaches zero Died disables the input, state and weapon components found in
 * Start, plays the Death animation and clears the tag and layer. GameOver then runs one second
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public Image HealthBar;
    private InputHandler inputHandler;
    private StateManager stateManager;
    private WeaponManager weaponManager;
    private PlayerHealth playerHealth;

	// Use this for initialization
	void Start () 
	{
        inputHandler = GetComponent<InputHandler>();
        stateManager = GetComponent<StateManager>();
        weaponManager = GetComponent<WeaponManager>();
	}

    public void Died()
    {
        inputHandler.enabled = false;
        stateManager.enabled = false;
        weaponManager.enabled = false;
        transform.GetComponentInChildren<Animator>().Play("Death");
        transform.tag = "Untagged";
        gameObject.layer = 0;
    }

    void GameOver()
    {
        GameOverAndCompleteHandler.Instance.GameOverFunc();         //GameOver
    }


    void DeactiveEffect()
    {
        
    }

    public void DeactiveBloodEffect()
    {
        Invoke("DeactiveEffect", 0.3f);
        
    }

    public void DamagePlayer()
    { 
        // Each hit removes 0.05 of a full bar, so a bar starting at 1 empties after about twenty
        // hits.
        HealthBar.fillAmount -= 0.05f;

        if (HealthBar.fillAmount <= 0)
        {
            Died();
            Invoke("GameOver", 1f);
        }
    }
}
