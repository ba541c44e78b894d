/*
 * Each physics step, copies StateManager flags and InputHandler's walk/run value into animator
 * parameters. It also exposes the child Animator and a grounded check through a static Instance,
 * which other scripts use to read and set animator parameters.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    [HideInInspector]
    public Animator anim;
    public static AnimationController Instance;
    public LayerMask layerMask;
    public GameObject[] ObjForRayCastForCheckingGround;
    public float Number;



    void Start()
    {
        Instance = this;
        anim = GetComponentInChildren<Animator>();
    }

    void FixedUpdate()
    {
        if (!StateManager.Instance.Idle)
        {
            // The 0.1 damp time eases Idle toward WalkOrRun over several steps instead of snapping
            // to it, so the locomotion blend changes smoothly.
            anim.SetFloat("Idle", InputHandler.Instance.WalkOrRun, 0.1f, Time.deltaTime);
        }
        else if (StateManager.Instance.Idle)
        {
            anim.SetFloat("Idle", 0, 0.1f, Time.deltaTime);
        }

        // While vaulting, OnGround is not written, so the animator keeps its last value until the
        // vault ends.
        if (!StateManager.Instance.Vault)
        {
            if (StateManager.Instance.OnGround)
            {
                anim.SetBool("OnGround", true);
            }
            else
            {
                anim.SetBool("OnGround", false);
            }
        }
    }

    /// <summary>
    /// Reads the CharacterController on this object, not on the child that holds the Animator.
    /// </summary>
    public bool IsOnGround()
    {
        if (GetComponent<CharacterController>().isGrounded)
            return true;
        return false;
    }

}
