/*
 * Tracks objects carrying EnemyHealth that are inside this trigger volume, and picks the one
 * nearest the parent transform when the player is idle. Entries are added on trigger enter without
 * duplicates, and removed on trigger exit or through RemoveDeadEnemy.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloserEnemy : MonoBehaviour {

    public List<GameObject> CloserEnemies = new List<GameObject>();
    public static CloserEnemy Instance;
	// Use this for initialization
	void Awake () {
        Instance = this;
	}

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.GetComponent<EnemyHealth>() && !CloserEnemies.Contains(col.gameObject))
        {
            CloserEnemies.Add(col.gameObject);
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.GetComponent<EnemyHealth>() && CloserEnemies.Contains(col.gameObject))
        {
            CloserEnemies.Remove(col.gameObject);
        }
    }

    /// <summary>
    /// Returns null when the player is not idle. Otherwise it does a linear scan: the first entry
    /// seeds closestEnemy and distance, and any strictly closer entry replaces them. For example,
    /// distances 5, 3 and 4 return the enemy at 3. An empty list returns null, and ties keep the
    /// earlier entry.
    /// </summary>
    public GameObject RotateTowardEnemy()
    {
        if (StateManager.Instance.Idle)
        {
            GameObject closestEnemy = null;
            float distance =0;

            for (int i = 0; i < CloserEnemies.Count; i++)
            {
                if (i == 0)
                {
                    closestEnemy = CloserEnemies[i];
                    distance = Vector3.Distance(transform.parent.transform.position, CloserEnemies[i].gameObject.transform.position);
                }

                if (Vector3.Distance(transform.parent.transform.position, CloserEnemies[i].gameObject.transform.position) < distance)
                {
                    closestEnemy = CloserEnemies[i];
                    distance = Vector3.Distance(transform.parent.transform.position, CloserEnemies[i].gameObject.transform.position);
                }
            }

            return closestEnemy;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Removes an enemy explicitly, because Unity raises no OnTriggerExit when a collider is
    /// destroyed while inside the trigger.
    /// </summary>
    public void RemoveDeadEnemy(GameObject obj)
    {
        CloserEnemies.Remove(obj.gameObject);
    }
}
