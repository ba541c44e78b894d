using UnityEngine;

public class StateManager : MonoBehaviour 
{
    //ALL CHARACTER STATES 
    public bool Idle;
    public bool Swim;
    public bool ChangeWeapon;
    public bool OnGround;
    [HideInInspector]
    public bool PlayerOnGround = true;
    public bool Attack;
    public bool Vault;

    public static StateManager Instance;        //FOR CALLING FUNCTION FROM OTHER SCRIPT
    private AnimationController animationController;
    public bool IdleAttack;

    /// <summary>
    /// Instance is assigned in Start, so scripts reading StateManager.Instance in their own Awake
    /// find it unset.
    /// </summary>
    void Start()
    {
        Instance = this;
        PlayerOnGround = true;
        animationController = GetComponent<AnimationController>();
    }

    /// <summary>
    /// Lets OnGround be set only once per landing. It is re-armed whenever the player is in the
    /// air.
    /// </summary>
    bool OnlyOnceOnGround = true;

    private float currentWeight_Swim;
    private float currentWeight_NotSwim;
   
    void FixedUpdate()                                                  // All Player State Function
    {


        // The ground check is skipped while vaulting, so the climb animation is not replaced by
        // falling_idle.
        if (!Vault)                                                     //IF PLAYER VAULT THEN PLAYER IS FALLING
        {
            if (animationController.IsOnGround())                                   //IF PLAYER IS ON GROUNDJ
            {
                if (OnlyOnceOnGround)
                {
                    Instance.OnGround = true;                                       //STATE FOR ON GROUND
                    OnlyOnceOnGround = false;
                }
            }

            else                                                                    //IF PLAYER IS IN THE AIR
            {
                animationController.anim.SetBool("ExitLocomotion", true);
                Instance.OnGround = false;                                          //FOR AIR STATE
                PlayerOnGround = false;
                OnlyOnceOnGround = true;
                // Replayed on every physics step while airborne, which holds the animation on its
                // start.
                animationController.anim.Play("falling_idle");                       // PLAY FALLING_IDLE ANIM IF PLAYER IS IN THE AIR
            }
        }

        // Sets the Attack bool and attack layer weight only once, until something else clears the
        // animator's Attack bool.
        if (!Swim && Attack && !animationController.anim.GetBool("Attack"))               //IF PLAYER PRESS ATTACK BUTTON AND TO SHOOT BETWEEN IDLE AND SWIM STATE
        {
            animationController.anim.SetBool("Attack", true);

            if (!Idle)
            {
                animationController.anim.SetLayerWeight(1, 1f);              //ATTACK LAYER WEIGHT 1 FOR RUNNING AND ATTACK BETWEEN
            }

            else
            {
                animationController.anim.SetBool("ExitLocomotion", true);
                animationController.anim.SetLayerWeight(1, 1f);             //ATTACK LAYER WEIGHT 1 FOR IDLE AND ATTACK BETWEEN
            }
        }

        if (Swim)                                                      //SWIM LAYER 2
        {
            // The swim layer eases in at rate 2 and out at rate 3, so leaving water blends faster.
            // At deltaTime 0.02 each step closes 4% of the gap going in and 6% going out.
            currentWeight_Swim = Mathf.Lerp(currentWeight_Swim, 1f, 2f * Time.deltaTime);
            animationController.anim.SetLayerWeight(2, currentWeight_Swim);
        }

        else
        {
            currentWeight_Swim = Mathf.Lerp(currentWeight_Swim, 0f, 3f * Time.deltaTime);
            animationController.anim.SetLayerWeight(2, currentWeight_Swim);
        }


        if (Idle)                                                               // IF PLAYER IDLE THEN RUN FALSE 
        {
            animationController.anim.SetBool("Run", false);
        }

        else if (!Idle)                                                     // IF PLAYER IS NOT IDLE
        {
            animationController.anim.SetBool("Run", true);
        }


        if(IdleAttack)
        {
            animationController.anim.SetBool("ExitLocomotion", true);
        }
    }


    /// <summary>
    /// A zero-delay Invoke clears ChangeWeapon on a later invoke pass rather than immediately, so
    /// code reading it this frame still sees true.
    /// </summary>
    public void ChangeWeaponFalse()                                                         //INVOKE CALL TO MAKE CHAN
    {
        Invoke("FalseChangeWeapon",0f);
    }

    public void FalseChangeWeapon()
    {
        Instance.ChangeWeapon = false;
    }

}
