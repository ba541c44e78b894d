/*
 * Holds an enemy's health bar and value. CanTakeDamageFunc sets CanTakeDamage to false, and Invoke
 * restores it to true 0.4 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealth : MonoBehaviour
{
    public Image HealthBar;
    [HideInInspector]
    public float HealthFloat;
    public bool BOSS;
    public bool CanTakeDamage = true;

    public void CanTakeDamageFunc()
    {
        CanTakeDamage = false;
        Invoke("CanTakeDamage_True", 0.4f);
    }
    void CanTakeDamage_True()
    {
        CanTakeDamage = true;
    }
    void Start()
    {
    }
}
