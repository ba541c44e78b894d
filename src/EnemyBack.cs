/*
 * Holds an enemy's gun object and a flag that says whether the enemy can be stealth-killed.
 */
using UnityEngine;

public class EnemyBack : MonoBehaviour {
    public GameObject Gun;
    public bool EnemyCanStealth = true;

}
