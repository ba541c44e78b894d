/*
 * Runs an enemy's attack once Attack is set. Each frame it measures the distance to the player,
 * then either re-enables MineBotAI and the NavMeshAgent to close in, or stops, faces the player
 * and strikes. Ranged enemies chase beyond 15 units and otherwise fire an Arrow every
 * DefaultCooldown seconds. Melee enemies chase beyond 3 units and otherwise play a melee clip.
 * Once the player's health bar is empty, every enemy idles and stops moving.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class EnemyAttack : MonoBehaviour
{
    
    public bool MeleeSoldier;
    public GameObject PlayerRef;
    [HideInInspector]
    public bool Attack;
    [HideInInspector]
    public bool DeadBodySeeen;

    [HideInInspector]
    public float dstToTarget;
    [HideInInspector]
    public GameObject target;
    private Vector3 targetDirection;
    private Quaternion targetRotation;
    public GameObject bulletSpawnPoint;
    public GameObject Arrow;
    float ArrowCooldown;
    float DefaultCooldown = 1;
    

    void Update()
    {
        // Player health is read from the health bar's fill amount, where 0 means dead.
        if (Attack && PlayerRef.GetComponent<PlayerHealth>().HealthBar.fillAmount>0)
        {
            dstToTarget = Vector3.Distance(transform.position, PlayerRef.transform.position);
            if (!MeleeSoldier)
            {
                if (dstToTarget > 15)
                {
                    // Out of range, the agent and AI are switched back on so the enemy paths
                    // toward the player; TakeAction switches them off again once the enemy is in
                    // range.
                    GetComponent<NavMeshAgent>().enabled = true;
                    GetComponent<MineBotAI>().enabled = true;
                    GetComponent<MineBotAI>().canMove = true;
                }
                else
                {
                    TakeAction();
                    // ArrowCooldown starts at 0, so the first arrow fires on the first in-range
                    // frame and then once every DefaultCooldown seconds; for example, 1 second at
                    // about 60 frames per second is roughly 60 frames between shots.
                    if (ArrowCooldown > 0)
                    {
                        ArrowCooldown -= Time.deltaTime;
                    }
                    else
                    {
                        EnemyRealeaseArrow();
                        ArrowCooldown = DefaultCooldown;
                    }
                }
            }
            else
            {
                if (dstToTarget > 3)
                {
                    GetComponent<NavMeshAgent>().enabled = true;
                    GetComponent<MineBotAI>().enabled = true;
                    GetComponent<MineBotAI>().canMove = true;
                    // PathFollow is optional, so it is checked before being disabled, which keeps
                    // patrol movement from competing with the chase.
                    if(GetComponent<PathFollow>()!=null)
                    {
                        GetComponent<PathFollow>().enabled = false;
                    }
                }
                else
                {
                    TakeAction();
                    GetComponentInChildren<Animation>().CrossFade("standing_melee_attack_horizontal");
                    GetComponent<MineBotAI>().canMove = false;
                }
            }
        }
        else if (PlayerRef.GetComponent<PlayerHealth>().HealthBar.fillAmount <= 0)
        {
            GetComponentInChildren<Animation>().CrossFade("unarmed_idle");
            if (GetComponent<MineBotAI>() != null)
            {
                GetComponent<MineBotAI>().canMove = false;
            }
        }
    }
    /// <summary>
    /// Cancels any stealth kill in progress, freezes all navigation, points the AI at the player,
    /// and turns the enemy toward target. It uses target, not PlayerRef, for the facing direction.
    /// </summary>
    void TakeAction()
    {
        if (StealthKill.Instance.Stealthkill)
        {
            StealthKill.Instance.DeactiveStealth();
        }
        GetComponent<MineBotAI>().canMove = false;
        GetComponent<MineBotAI>().enabled = false;
        GetComponent<NavMeshAgent>().enabled = false;
        if (GetComponent<PathFollow>() != null)
        {
            GetComponent<PathFollow>().enabled = false;
        }
        GetComponent<MineBotAI>().target = PlayerRef.transform;
        targetDirection = target.transform.transform.position - transform.position;
        // Y is dropped from the direction so the enemy only turns around the vertical axis and
        // never tilts toward the player.
        targetRotation = Quaternion.LookRotation(new Vector3(targetDirection.x, 0, targetDirection.z));
        transform.rotation = targetRotation;

    }

    void EnemyRealeaseArrow()
    {
        target = PlayerRef;
    
        Vector3 dir = target.transform.position - bulletSpawnPoint.transform.position;
        Quaternion rot = Quaternion.LookRotation(dir);
        rot.x = 0;
        rot.z = 0;
        transform.rotation = rot;
        dir.y++;
        if (GetComponentInChildren<Animation>() != null)
        {
            // Sets the animated model's local Y to a fixed offset while keeping its X and Z, then
            // crossfades into the aim-recoil clip.
            GetComponentInChildren<Animation>().transform.localPosition = new Vector3(GetComponentInChildren<Animation>().transform.localPosition.x, -0.183f, GetComponentInChildren<Animation>().transform.localPosition.z);
            GetComponentInChildren<Animation>().CrossFade("standing_aim_recoil");
        }
        // The arrow takes the spawn point's rotation, and ArrowScript then moves it along that
        // forward direction.
        Instantiate(Arrow, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation);
        targetDirection = target.transform.transform.position - transform.position;
        targetRotation = Quaternion.LookRotation(new Vector3(targetDirection.x, 0, targetDirection.z));
        transform.rotation = targetRotation;
        // Drops any pending Invoke of this method, so a scheduled shot does not fire on top of the
        // cooldown-driven one.
        CancelInvoke("EnemyRealeaseArrow");
    }

}
