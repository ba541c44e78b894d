/*
 * Handles an enemy's sword hits and stuns. While Attack is on, every frame it checks the first
 * hitbox's bounds and damages any Player it finds, then turns Attack off. DisableEnemySight stuns
 * the enemy by freezing its parent AI and attack. Two seconds later, EnableEnemy reactivates the
 * enemy, but only if the parent has a FieldOfView.
 */
using UnityEngine;

public class EnemySwordAttackCollider : MonoBehaviour
{
    public Collider[] attackHitBoxes;
    [HideInInspector]
    public bool Attack;
    bool DamagePlayer;

    private void Update()
    {
        if(Attack)
        {
            LaunchAttack(attackHitBoxes[0]);
        }
    }
    public void LaunchAttack(Collider col)
    {
        if (Attack)
        {
           

            // OverlapBox expects half extents, which bounds.extents already provides, so the test
            // box matches the hitbox bounds, rotated by the hitbox transform.
            Collider[] cols = Physics.OverlapBox(col.bounds.center, col.bounds.extents, col.transform.rotation);
            foreach (Collider c in cols)
            {
                if (c.gameObject.tag =="Player")
                {
                    // Turning Attack off stops checks on later frames, so a swing deals damage
                    // only once until AttackTrue is called again.
                    Attack = false;
                    c.GetComponent<PlayerHealth>().DamagePlayer();
                }
            }
        }
    }

    public void DisableEnemySight()
    {
        // Cancelling a pending EnableEnemy first means a repeat hit restarts the full two-second
        // stun.
        CancelInvoke("EnableEnemy");
        GetComponent<Animation>().Play("standing_react_large_gut");
        print("DisableENemySight");
        GetComponentInParent<EnemyAttack>().enabled = false;
        GetComponentInParent<MineBotAI>().canMove = false;
        GetComponentInParent<MineBotAI>().enabled = false;
        GetComponentInParent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        Invoke("EnableEnemy",2);
    }

    public void EnableEnemySight()
    { 
    }

    void EnableEnemy()
    {
        if(GetComponentInParent<FieldOfView>())
        {
            print("ENABLE ENEMY");
            GetComponentInParent<FieldOfView>().enabled = true;
            GetComponentInParent<UnityEngine.AI.NavMeshAgent>().enabled = true;
            GetComponentInParent<EnemyAttack>().enabled = true;
            Invoke("EnableAttack", 0.3f);
        }
    }

    void EnableAttack()
    {
        GetComponentInParent<EnemyAttack>().enabled = true;
    }

    public void RotateTowardsPlayer()
    {
    }

    /// <summary>
    /// AttackTrue and AttackFalse open and close the window in which Update tests the hitbox.
    /// </summary>
    public void AttackTrue()
    {
        Attack = true;
    }
    public void AttackFalse()
    {
        Attack = false;
    }
}
