/*
 * Moves the player's CharacterController each physics step from on-screen joystick axes, turned
 * into camera-relative ground directions. Input is read only while StateManager reports the player
 * grounded and neither vaulting nor in a stealth kill. During a stealth kill with the NavMeshAgent
 * enabled, it steers the agent to the StealthKill target instead. Gravity is added on every step,
 * and IdleAttack blocks the Move call. Collisions set the Swim state and shove objects named
 * Enemy.
 */
using UnityEngine;


[RequireComponent(typeof(CharacterController))]
public class RTSControl : MonoBehaviour
{
    public float MovementSpeed = 10f;
    public AudioSource footStep1, footStep2;

    Transform _mainCameraTransform;
    Transform _transform;
    CharacterController _characterController;
    public static RTSControl Instance;

    StealthKill stealthKill;

    void Awake()
    {
        Instance = this;
        stealthKill = GetComponentInChildren<StealthKill>();
    }

    void OnEnable()
    {
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        _characterController = GetComponent<CharacterController>();
        _transform = GetComponent<Transform>();
    }


    public void FixedUpdate()
    {
        //USE CHARACTER MOVEMENT OR PHYSIC OBJECT.MOVEPOSITION OR ADD FORCE TO MOVE CHARACTER

        Vector3 movement = Vector3.zero;


        if (StateManager.Instance.PlayerOnGround && !StateManager.Instance.Vault && !stealthKill.Stealthkill)      //PLAYER ON GROUND MOVE IF
        {
            Vector3 inputDirection = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"));

            // The squared threshold of 0.001 means the stick must be pushed past about 0.032 of
            // its full range.
            if (inputDirection.sqrMagnitude > 0.001f)        //IF INPUT MAGNITUDE GREATER THAN OUR DEAD ZINE
            {
                // Footsteps play only when WalkOrRun is exactly 0.5.
                if (InputHandler.Instance.WalkOrRun == 0.5f)     //PLAY FOOTSTEP
                {
                    PlayFootStep();
                }

                StateManager.Instance.Idle = false;

                movement = _mainCameraTransform.TransformDirection(inputDirection);

                // Dropping y before normalizing keeps speed the same whatever the camera's pitch:
                // a joystick input of (0,1) under a downward-tilted camera still gives a flat unit
                // forward.
                movement.y = 0;

                movement.Normalize();                               //NORMALIZE THE MAGNITUDE

                _transform.forward = movement;
            }

            else if (!StateManager.Instance.IdleAttack)
            {
                StateManager.Instance.Idle = true;
            }
        }

        else if (stealthKill.Stealthkill && GetComponent<UnityEngine.AI.NavMeshAgent>().enabled)           //FOR STEALT KILL USE NAVMESH FOR BETTER PLAYER MOVEMENT
        {
            GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(StealthKill.Instance.EnemyPosition.transform.position);
        }


        // Gravity is also scaled by MovementSpeed. At default gravity, speed 10 and a 0.02 s step,
        // y gains -4.905 and the player drops about 0.98 units per step.
        movement += Physics.gravity * 0.5f;

        if (!StateManager.Instance.IdleAttack)
        {
            _characterController.Move(movement * MovementSpeed * Time.deltaTime);
        }
    }


    void OnControllerColliderHit(ControllerColliderHit hit)               //IF PLAYER GO INTO WATER FOR SWIMMING ANIMATION
    {
        // Layer 4 is Unity's built-in Water layer, and touching anything else ends swimming.
        if (hit.gameObject.layer != 4)
        {
            StateManager.Instance.Swim = false;
        }

        else if (hit.gameObject.layer == 4)
        {
            StateManager.Instance.Swim = true;
        }



        // Only an object named exactly Enemy is pushed, along the horizontal part of the player's
        // move direction at the player's speed.
        if (hit.gameObject.name == "Enemy")
        {
            Vector3 pushDirection = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
            hit.transform.gameObject.GetComponent<CharacterController>().Move(pushDirection * MovementSpeed * Time.deltaTime);
        }
    }

    public void PlayFootStep()
    {

        if (!StateManager.Instance.Swim)
        {
            if (!footStep1.isPlaying && !footStep2.isPlaying)
            {
                footStep1.Play();
            }

            else if (!footStep2.isPlaying && !footStep1.isPlaying)
            {
                footStep2.Play();
            }
        }
    }

}
