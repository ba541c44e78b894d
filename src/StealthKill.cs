using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on a child of the player, which is reached through transform.parent. Its trigger collects
/// enemy back colliders. The flow: pick a target in the sight cone, show the button while behind
/// it, start the kill with Space, approach with the NavMeshAgent, stab within 2 units, then kill
/// the enemy 2.5 s later.
/// </summary>
public class StealthKill : MonoBehaviour
{
    private InputHandler inputHandler;
    [HideInInspector]
    public bool Stealthkill;
    [HideInInspector]
    public bool CameraRot;
    bool BeforeStealth;
    public static StealthKill Instance;
    public GameObject EnemyPosition;
    [HideInInspector]
    public List<GameObject> EnemyStealthTarget = new List<GameObject>();
    [HideInInspector]
    public bool ActiveStealthButton = true;
    public float PlayerSight = 30f;
    [HideInInspector]
    public bool RunUpdate;
    Vector3 direction;
    GameObject EnemyAddress;
    LayerMask layerMask;
    [HideInInspector]
    public bool InputHandling;

    public GameObject[] DisableButtonsDuringStealthKill;

    public GameObject[] EnableWireGrip;
    public GameObject EnableKnife;
    public GameObject NinjaSword;

    public ParticleSystem[] BloodParticle;

    void Start()
    {
        Instance = this;
        inputHandler = transform.parent.GetComponent<InputHandler>();
    }


    void Update()
    {
        // The first target within PlayerSight degrees of the player's forward becomes
        // EnemyPosition. Others are ignored until it is cleared. With 30 the cone is 60 degrees
        // wide.
        for (int i = 0; i < EnemyStealthTarget.Count; i++)
        {
            direction = EnemyStealthTarget[i].transform.parent.transform.position - transform.position;      //PLAYER POSITION DIRECTION FROM ENEMY

            float angle = Vector3.Angle(transform.parent.forward, direction.normalized);			        //PLAYER FORWARD ANGLE FROM ENEMY

            if (angle < PlayerSight && EnemyPosition == null && !Stealthkill)
            {
                EnemyPosition = EnemyStealthTarget[i];
                RunUpdate = true;
            }
        }


        if (RunUpdate && EnemyPosition != null)                   //IF ENEMY POSITION NOT NULL
        {
            //ENEMY BACK CHECK
            Vector3 VectorFromPlayer = transform.position - EnemyPosition.transform.position;
            // A negative dot of the enemy's forward with the enemy-to-player vector means the
            // player is behind the enemy. If the enemy faces +z and the player is at z -1 relative
            // to it, the dot is -1.
            Vector3 fwd = EnemyPosition.transform.TransformDirection(Vector3.forward);

            //ChechFOR THE PLAYER EYE DETECTION
            if (Vector3.Dot(fwd, VectorFromPlayer) < 0)
            {
                ButtonController.Instance.StealthKillObj.gameObject.SetActive(true);             //STEALK KILL BUTTON ACTIVE

                if (Input.GetKey(KeyCode.Space))                       //WHEN PRESS KEY "SPACE" WE WILL MOVE PLAYER TOWARDS ENEMY
                {
                    direction = EnemyPosition.transform.parent.transform.position - transform.position;
                    Debug.DrawRay(transform.parent.transform.position, direction + new Vector3(0, 0.2f, 0), Color.black, 10);
                    RaycastHit hit;

                    // The ray starts from the player body toward the chosen target.
                    if (Physics.Raycast(transform.parent.transform.position, direction, out hit, Mathf.Infinity))         //DETECT PLAYER COLUDE WITH ANYTHING
                    {
                        print(hit.transform.gameObject.layer);

                        if (hit.transform.gameObject.layer == 9 || hit.transform.gameObject.layer == 2)                    //IF PLAYER COLLIDE WITH ENEMY LAYER (9) OR WITH GROUND (2) THEN IT WILL TRIGER STEALTHKILL FUNC FOR MORING PLAYER
                        {
                            Stealthkill = true;
                            CameraRot = true;
                        }
                    }
                }
            }

            else
            {
                //IF PLAYER IS NOT AGAINST THE ENEMY THEN DEACTIVE STEALTH BUTTON
                ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
            }

            //IF PLAYER MOVE TOWARDS TO THE ENEMY IN ORDER TO STEALTH KILL
            if (Stealthkill)
            {

                //TURN ON THE NINJA SWORD IF PLAYER WEAPON TYPE IS NOT TWO HAND SWORD
                if (AnimationController.Instance.anim.GetInteger("WeaponType") != 1)
                {
                    // The ninja sword is shown for any weapon type other than 1.
                    NinjaSword.gameObject.SetActive(true);
                }

                //ACTIVE THE NAVMESHAGENT FOR PLAYER
                transform.parent.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;

                //DEACTIVE STEALTH BUTTON AS WELL
                ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);

                //WHEN PLAYER MOVE TOWARDS ENEMY BACK IT SHOULD NOT TO BE IDLE
                StateManager.Instance.Idle = false;

                // NOW TIME TO CHECK THAT PLAYER IS REACHED TOWARDS THE ENEMY BACK OR NOT
                //IF YES THE PLAY STEALTH KILL ANIMATION
                float distance = Vector3.Distance(transform.position, EnemyPosition.transform.position);

                // WE ADD THIS DISTANCE TO MAKE SURE PLAYER IS REACH ENEMY BACK THEN STOP MOVING
                if (distance < 2f && !BeforeStealth && !IsInvoking("EnemyStabedAnimation"))
                {
                    // The stab needs two frames: one frame inside 2 units sets BeforeStealth, and
                    // PlayerAnimationEffect runs on the next frame that reaches the else branch
                    // with it set. Once the stab is under way it is not started again.
                    BeforeStealth = true;
                }


                else
                {
                    if (BeforeStealth)
                    {
                        PlayerAnimationEffect();
                    }

                    BeforeStealth = false;
                    // InputHandling stays true until ActiveWeapon or DeactiveStealth clears it.
                    InputHandling = true;                                   //DON'T LET PLAYER TO SHOOT IF STEALTH KILL IS ON
                }
            }
        }
    }

    /// <summary>
    /// Starts the kill with the same flags as the Space path, but without the back or raycast
    /// checks.
    /// </summary>
    public void PlayerToEnemyRaycast()              //PLAYER RAYCAST CALL FROM PATH FOLLOW SCRIPT
    {
        Stealthkill = true;
        CameraRot = true;
    }

    void OnTriggerEnter(Collider col)
    {
        //WHEN PLAYER IS TOWARDS THE ENEMY BACK MAKE TARGET ON THE ENEMY BACK AND THEN ADD IT TO THE LIST
        //BACK HAS "ENEMYBACK" SCRIPT WITH COLLIDER ADDED TO IT.
        if (col.gameObject.GetComponent<EnemyBack>() && col.gameObject.GetComponent<EnemyBack>().EnemyCanStealth && !EnemyStealthTarget.Contains(col.gameObject))
        {
            // Only backs whose EnemyCanStealth is set are added, and each only once.
            EnemyStealthTarget.Add(col.gameObject);
        }
    }

    void OnTriggerExit(Collider col)
    {
        //REMOVE TARGET ONCE PLAYER IS AWAY FROM THE ENEMY BACK
        if (col.gameObject.GetComponent<EnemyBack>() && EnemyStealthTarget.Contains(col.gameObject) && col.gameObject.GetComponent<EnemyBack>().EnemyCanStealth)
        {
            if (EnemyPosition == col.gameObject)
            {
                // Clearing the chosen target and any approach to it lets the Update loop pick
                // another one.
                EnemyPosition = null;
                Stealthkill = false;
                transform.parent.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
            }

            EnemyStealthTarget.Remove(col.gameObject);
            ActiveStealthButton = true;
        }
    }

    public void RemoveKilledEnemeyFromTheList(GameObject col)             //WHEN PLAYER SHOOT ENEMY FROM THE BACK IT WILL REMOVE FROM THE LIST
    {
        // FIND ENEMYBACK SCRIPT
        for (int i = 0; i < col.transform.childCount; i++)
        {
            if (col.transform.GetChild(i).gameObject.name == "EnemyBack")
            {
                // col is switched to the child named EnemyBack. That child is destroyed even when
                // it was not in the list.
                col = col.transform.GetChild(i).gameObject;
                if (EnemyStealthTarget.Contains(col.gameObject))
                {
                    if (EnemyPosition == col.gameObject)
                    {
                        EnemyPosition = null;
                        ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
                    }

                    //REMOVE IT FROM THE LIST WHEN ENEMY DIED
                    EnemyStealthTarget.Remove(col.gameObject);
                    ActiveStealthButton = true;
                }

                Destroy(col.gameObject);      //DESTROY IT
            }
        }
    }

    //FUNCTION FOR STEALTH KILL WHEN BOTH ENEMY IS FRONT BACK TO BACK
    void PlayerAnimationEffect()           //WHEN PLAYER IN POSITION TO STEALTH "ENEMY_AN_LookAway" ANIMATION WILL CALL
    {
        // This is a single Lerp step, not a full turn. With t = deltaTime × 20 (about 0.33 at 60
        // fps) it covers a third of the gap.
        transform.parent.transform.rotation = Quaternion.Lerp(transform.parent.rotation, StealthKill.Instance.EnemyPosition.transform.parent.transform.rotation, Time.deltaTime * 20f);
        // Stealthkill is cleared 3 s from now, half a second after the enemy death at 2.5 s.
        Invoke("StealthFunc", 3f);

        if (transform.parent.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled)
        {
            // Stop is called only on an enabled agent. The agent is then disabled so RTSControl
            // stops steering it.
            transform.parent.GetComponent<UnityEngine.AI.NavMeshAgent>().Stop();
        }

        transform.parent.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;

        // Keeps the enemy reachable for EnemyFieldOfViewDisable after EnemyPosition is cleared.
        EnemyAddress = EnemyPosition;

        transform.parent.transform.GetChild(0).GetComponent<Animator>().Play("Stabbing");           //AFTER 2.5F SECOND PLAYER STABBING ANIM WILL BE CALLED

        Invoke("EnemyStabedAnimation", 2.5f);

        // The knife is pitched to -90 for the stab. ActiveWeapon sets it back to 6.688.
        EnableKnife.gameObject.transform.localEulerAngles = new Vector3(-90, EnableKnife.gameObject.transform.localEulerAngles.y, EnableKnife.gameObject.transform.localEulerAngles.z);

        if (EnemyPosition.gameObject.transform.parent.GetComponent<PathFollow>().Movement)     //IF ENEMY IS ON PATHFOLLOW THEN STOP IT
        {
            EnemyPosition.gameObject.transform.parent.GetComponentInChildren<Animation>().Play("idle");
            EnemyPosition.gameObject.transform.parent.GetComponent<PathFollow>().enabled = false;
        }

    }


    void EnemyStabedAnimation()                     //ENEMY GOT KILLED
    {
        if (Instance.EnemyPosition != null)
        {
            transform.parent.transform.rotation = Quaternion.Lerp(transform.parent.rotation, StealthKill.Instance.EnemyPosition.transform.parent.transform.rotation, Time.deltaTime * 20f);
        }

        // RunUpdate limits the kill to one run, and a target that is gone by now is not killed.
        // RunUpdate is cleared below whether or not this block runs.
        if (RunUpdate && EnemyPosition != null)         //FOR ONLY ONCE AS RUNUPDATE BECOME FALSE AFTER THIS ITERATION
        {
            SoundEffectsHelper.Instance.DieSound();        //PLAY SOUND
            if (EnemyCount.Instance != null)         //DECREASE THE ENEMY COUNT
            {
                EnemyCount.Instance.DecreaseEnemy();
            }
            // Every step below reads EnemyPosition, so it must stay set until the final Destroy.
            EnemyPosition.gameObject.transform.parent.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            EnemyPosition.gameObject.transform.parent.GetComponentInChildren<Animation>().Play("death_from_the_back");

            for (int i = 0; i < BloodParticle.Length; i++)
            {
                BloodParticle[i].Emit(5);
            }
            EnemyPosition.transform.parent.gameObject.layer = 16;      //  ENEMY GOT KILLED


            //NOW REMOVE COMPONENTS FROM THE ENEMY AS ENEMY IS DIED AND WE DON'T WANT ANY LOGIC IN ENEMY SCRIPT
            EnemyPosition.GetComponent<EnemyBack>().EnemyCanStealth = false;
            Destroy(EnemyPosition.gameObject.GetComponent<EnemyBack>());
            EnemyStealthTarget.Remove(EnemyPosition.gameObject);
            // Runs while EnemyPosition is still set, so it removes this enemy's FieldOfView.
            EnemyFieldOfViewDisable();
            


            Destroy(EnemyPosition.transform.parent.gameObject.GetComponent<MineBotAI>());
            Destroy(EnemyPosition.transform.parent.gameObject.GetComponent<FieldOfView>());
            Destroy(EnemyPosition.transform.parent.gameObject.GetComponent<CapsuleCollider>());
            Destroy(EnemyPosition.transform.parent.GetComponent<CharacterController>());
            Destroy(EnemyPosition.transform.parent.GetComponent<ImpactReceiver>());
            Destroy(EnemyPosition.transform.parent.GetComponent<PathFollow>());

            //HEALTH BAR OF THE WILL BECOME ZERO IN WORLD SPACE CANVAS
            EnemyPosition.transform.parent.GetComponent<EnemyHealth>().HealthBar.fillAmount = 0f;
            Destroy(EnemyPosition.transform.parent.GetComponent<EnemyHealth>());

            Destroy(EnemyPosition.transform.parent.GetComponentInChildren<EnemyBack>());
            Destroy(EnemyPosition.transform.parent.GetComponentInChildren<EnemyAttack>());

            EnemyPosition.transform.parent.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            // Drops every other queued target too. They come back only through a new
            // OnTriggerEnter.
            EnemyStealthTarget.Clear();

            ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);

            CloserEnemy.Instance.RemoveDeadEnemy(EnemyPosition.transform.parent.gameObject);

            //Finally destroy this enemy object
            Destroy(EnemyPosition.gameObject);
        }



        //NOW EVERYTHING IS FINE NOW SET ALL DEFAULT VALUES TO HIS ORIGINAL VALUES FOR ALL VARIABLES

        RunUpdate = false;

        BeforeStealth = false;

        Invoke("ActiveWeapon", 1f);

        //DISABLE THE NAVMESHAGENT ONCE ENEMY IS STEALTH KILLED SO WE CAN SHOOT BACK
        transform.parent.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;

    }

    void ActiveWeapon()
    {
        EnableKnife.gameObject.transform.localEulerAngles = new Vector3(6.688f, EnableKnife.gameObject.transform.localEulerAngles.y, EnableKnife.gameObject.transform.localEulerAngles.z);
        ActiveStealthButton = true;

        CameraRot = false;

        // Buttons and shooting are restored once the target is gone; a newly chosen target keeps
        // its stealth button.
        if (EnemyPosition == null)
        {
            for (int i = 0; i < Instance.DisableButtonsDuringStealthKill.Length; i++)
            {
                Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(true);
            }

            InputHandling = false;
            ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
        }
    }


    public void DeactiveStealth()            //STEALTH KILL CAN ALSO CANCEL
    {
        ActiveStealthButton = true;

        CancelInvoke("PlayerAnimation");
        CancelInvoke("EnemyAnimation");
        CancelInvoke("EnemyStabedAnimation");

        transform.parent.transform.GetChild(0).GetComponent<Animator>().Play("Sword");
        for (int i = 0; i < Instance.DisableButtonsDuringStealthKill.Length; i++)
        {
            Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(true);
        }
        // Runs after EnemyPosition is nulled below, so it falls back to EnemyAddress.
        Invoke("EnemyFieldOfViewDisable", 2f);
        ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
        transform.parent.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        CameraRot = false;
        Stealthkill = false;
        RunUpdate = false;
        InputHandling = false;
        EnemyPosition = null;
    }

    void EnemyFieldOfViewDisable()
    {
        if (EnemyPosition)
        {
            Destroy(EnemyPosition.transform.parent.GetComponent<FieldOfView>());
        }
        else if (EnemyAddress)
        {
            Destroy(EnemyAddress.transform.parent.GetComponent<FieldOfView>());
        }


        for (int i = 0; i < EnableWireGrip.Length; i++)
        {
            EnableWireGrip[i].gameObject.SetActive(false);
        }

        if (AnimationController.Instance.anim.GetInteger("WeaponType") != 1)
        {
            Invoke("DisableSword", 1f);
        }
    }

    void DisableSword()
    {
        NinjaSword.gameObject.SetActive(false);
    }

    void StealthFunc()                      //STEALTH KILL FALSE
    {
        Stealthkill = false;
    }
}
