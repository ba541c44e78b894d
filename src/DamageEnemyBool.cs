/*
 * Holds a single static damage flag with two public setters. Awake resets it to true, so each time
 * this component loads, damage starts out enabled.
 */
using UnityEngine;

public class DamageEnemyBool : MonoBehaviour {

    public static bool DamageEnemy = true;
	// Use this for initialization
	void Awake () {
        DamageEnemy = true;
	}
	
    public void True_DamageEnemy()
    {
        DamageEnemy = true;
    }
    public void False_DamageEnemy()
    {
        DamageEnemy = false;
    }
}
