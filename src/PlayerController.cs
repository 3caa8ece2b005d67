/*
 * Moves the runner each physics step with a CharacterController and handles what it touches. While
 * alive, it eases sideways motion toward a target, moves forward at a speed picked from the
 * selected character, and applies jump and gravity. It also clamps x to the road, tilts with
 * sideways motion and swaps the collider between standing and crouched shapes. Trigger contacts
 * raise the static events, add coins and score through the in-game UI, and raise the multiplier.
 * An obstacle hit switches to the dead state, ends the game 1.5 s later, and RespwanPlayer
 * restores the run. thisPosition and isPlayerDead are static so other scripts can read them.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{


    /// <summary>
    /// FixedUpdate only acts on PayerAlive and PlayerDead; PlayerDead falls to empty after one
    /// step, and Tutorial, Idle and empty do nothing.
    /// </summary>
    public enum PlayerStates
    {

        Tutorial,Idle, PayerAlive, PlayerDead,empty

    }

    public Animator playerAnimator;
    private CharacterController controller;
    public Transform skateBoardTransform;
    public float speed = 6.0f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    private Vector3 moveDirection = Vector3.zero;
    public float StandingHeight;
    public float DownHeight;

    public Vector3 StandingPosition, DownPosistion;
    /// <summary>
    /// Copied at the start of every FixedUpdate, even while paused; carMovement reads it to decide
    /// when cars move.
    /// </summary>
    public static Vector3 thisPosition;
    public PlayerStates CurrentState;
    private Transform thisTranfrom;
    private GameObject[] obsticals;
    public float tilt;
    /// <summary>
    /// Time of the last reset to the standing collider, used to limit resets to one per 0.2 s.
    /// </summary>
    private float lastTimeColliderChange;
    public float PlayerHorizontalMovement;
    public float HorizontalLerpTarget;
    public float horizontalLerpSpeed;
    public float downAnim;
    /// <summary>
    /// Set only on a grounded step and cleared when a jump starts, so one jump is allowed per
    /// landing.
    /// </summary>
    private bool canJump;
    private int downStateValue = Animator.StringToHash("Base Layer.bendDown");
    private int JumpStateValue = Animator.StringToHash("Base Layer.jump");


    /// <summary>
    /// All events are raised with null sender and arguments, and only after a null check, so
    /// raising them with no listeners is harmless.
    /// </summary>
    public static event System.EventHandler CreateNewWay;
    public static event System.EventHandler switchOnMagnetPower;
    public static event System.EventHandler switchOFFMagnetPower;
    
    public static event System.EventHandler gameEnded;
    public static event System.EventHandler OnCoinTrigger;

    private GameObject[] destroy_Obsticals_Respwan;
    public static bool isPlayerDead;
    public BoxCollider boxCollider;
    /// <summary>
    /// Set by Update on a down-arrow key-down and taken by the next physics step, which may come in
    /// a later frame.
    /// </summary>
    private bool downArrowPressed;
    
 


	// Use this for initialization
    void Start()
    {
        Debug.Log("player Selection at main menu : " + PlayerPrefs.GetInt("PlayerIndex",0));

        // Each character index sets its speed: 0 → 8, 1 → 8.5, 2 → 8.6, 3 → 8.7, 4 → 8.8; any
        // other index keeps the inspector value.
        if (PlayerSelection.player_Index == 0){
            PlayerPrefs.SetInt("PlayerIndex", 0);
            speed = 8.0f;
           
        }
        else if (PlayerSelection.player_Index == 1)
        {
           
            speed = 8.5f;
        }
        else if (PlayerSelection.player_Index == 2)
        {
           
            speed = 8.6f;
        }
        else if (PlayerSelection.player_Index == 3)
        {
          
            speed = 8.7f;
        }
        else if (PlayerSelection.player_Index == 4)
        {
           
            speed = 8.8f;
        }


        controller = GetComponent<CharacterController>();
        thisTranfrom = transform;
        isPlayerDead = false;

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.DownArrow)) downArrowPressed = true;
    }

    void FixedUpdate()
    {
        bool downArrow = downArrowPressed;
        downArrowPressed = false;
        thisPosition = thisTranfrom.position;
        // The position copy above still runs while paused, so readers of thisPosition stay
        // current.
        if (GameController.Static.isGamePaused)return;
        switch (CurrentState){



            case PlayerStates.PayerAlive:




                //move the player left to right
                PlayerHorizontalMovement = Mathf.Lerp(PlayerHorizontalMovement, HorizontalLerpTarget, horizontalLerpSpeed * Time.deltaTime);
                playerAnimator.SetFloat("speed", PlayerHorizontalMovement);



                if (downArrow || InputController.Static.isDown) { playerAnimator.SetTrigger("bendDown"); }

                //Move Player for running
                if (controller.isGrounded)
                {

                    // The forward part is deltaTime * 10 * speed and the whole vector is then
                    // scaled by speed again, e.g. speed 8 and step 0.02 give z = 1.6 * 8 = 12.8
                    // units per second.
                    moveDirection = new Vector3(PlayerHorizontalMovement, 0, Time.deltaTime * 10 * speed);
                    moveDirection = transform.TransformDirection(moveDirection);
                    moveDirection *= speed;


                    // The direction is rebuilt only while grounded, so in the air the last
                    // sideways and forward velocity carries on and only y changes.
                    canJump = true;
                }

                if (canJump)
                {

                    // A held button is enough, and canJump stops a repeat until the next landing;
                    // the jump sound is delayed 0.9 s.
                    if (Input.GetButton("Jump") || InputController.Static.isJump)
                    {
                        playerAnimator.SetTrigger("jump");
                        moveDirection.y = jumpSpeed;
                        Invoke("PlayJumpSound", 0.9f);
                        canJump = false;
                    }
                }



                // The skating loop sound plays only while grounded.
                SoundController.Static.skateLoop.enabled = canJump;



                // Gravity is subtracted on grounded steps too, which keeps a downward push so the
                // controller stays in contact and isGrounded holds.
                moveDirection.y -= gravity * Time.deltaTime;
                // Clamps x to -2.4..2.4 using the position captured at the start of the step,
                // before this step's Move.
                thisTranfrom.position = new Vector3(Mathf.Clamp(thisPosition.x, -2.4f, 2.4f), thisPosition.y, thisPosition.z);
                controller.Move(moveDirection * Time.deltaTime);


                // Yaw in degrees is world x velocity times tilt, e.g. x 4 and tilt 2 → 8 degrees.
                thisTranfrom.rotation = Quaternion.Euler(0, moveDirection.x * tilt, 0);

                // collider handling

                if (playerAnimator.GetCurrentAnimatorStateInfo(0).nameHash == downStateValue)
                {
                    controller.center = DownPosistion;
                    controller.height = DownHeight;
                }
                else
                {
                    if (Time.timeSinceLevelLoad - lastTimeColliderChange > 0.2)
                    {
                        controller.center = StandingPosition;
                        controller.height = StandingHeight;
                        lastTimeColliderChange = Time.timeSinceLevelLoad;

                    }
                }

                break;

            // A crash leaves movement to iTween, and the state drops to empty so this branch runs
            // once.
            case PlayerStates.PlayerDead:
                CurrentState = PlayerStates.empty;
                break;
            case PlayerStates.Idle:

              
                break;
        }
    }



    private void OnTriggerExit()
    {

      


    }

    /// <summary>
    /// Removes every object tagged Obstacle, puts the player at x 0, y 1 and 70 units back, and
    /// restores the music volume that GameEnd set to 0.
    /// </summary>
    public void RespwanPlayer()
    {
        destroy_Obsticals_Respwan = GameObject.FindGameObjectsWithTag("Obstacle");
        for (int i = 0; i < destroy_Obsticals_Respwan.Length; i++)
        {
            Destroy(destroy_Obsticals_Respwan[i]);
        }

        playerAnimator.SetTrigger("reSpwan");
        isPlayerDead = false;
        thisTranfrom.position = new Vector3(0, 1, thisTranfrom.position.z - 70);
        SoundController.Static.bgSound.volume = 1.0f;
        CurrentState = PlayerStates.PayerAlive;

    }




    void OnTriggerEnter(Collider incoming)
    {

        string incomingTag = incoming.collider.tag;
        string incomingName = incoming.collider.name;
        GameObject refCollider = incoming.gameObject;

        // Name checks run before tag checks, so a collider whose name matches wins over its tag.
        if (incomingName.Contains("CreateNewWay"))
        {
            if (CreateNewWay != null)
            {

                CreateNewWay(null, null);
            }

            incomingName = "used";
            // Destroying the trigger makes each new-way marker fire only once.
            Destroy(refCollider);
        }

        else if (incomingName.Contains("DeleteThis"))
        {
            incomingName = "used";
            // The parent is destroyed 30 s later, once the player is well past it.
            Destroy(incoming.transform.parent.gameObject, 30.0f);
        }

        else if (incomingTag.Contains("Coin"))
        {
            // The multiplier is clamped to at least 1, so 0 adds 1 coin and 3 adds 3; the score
            // always gains 40.
            InGameUIController.Static.inGameCoinCount += 1* Mathf.Clamp(GameController.Static.CoinMultipler, 1, GameController.Static.CoinMultipler);
            InGameUIController.Static.inGameScoreCount += 40;


            coinControl coin = refCollider.GetComponent<coinControl>();

            if (coin != null)
            {

                // The coin is flagged to fly to the player rather than destroyed here.
                coin.moveToPlayer = true;

            }

            SoundController.Static.playSoundFromName("coinhit");
        }

        else if (incomingTag.Contains("Magnet"))
        {
           

           
            if(switchOnMagnetPower!=null)
            switchOnMagnetPower(null,null);
            coinControl.isONMagetPower = true;
         
            Destroy(refCollider);

            SoundController.Static.playSoundFromName("pickup");


            // Each pickup schedules its own switch-off, so the earliest pending one ends the
            // magnet.
            Invoke("switchOffMagnet",10f);
           
            
            
        }

        else if (incomingTag.Contains("Multiplier"))
        {
            // The multiplier has no upper bound here.
            GameController.Static.CoinMultipler++;
            SoundController.Static.playSoundFromName("pickup");
            Destroy(refCollider);

        }


    }

    private void OnControllerColliderHit(ControllerColliderHit incoming)
    {

        string incomingTag = incoming.collider.tag;
        

        // Only the first obstacle hit while alive counts; later contacts during the crash are
        // ignored.
        if (incomingTag.Contains("Obstacle") && CurrentState == PlayerStates.PayerAlive)
        {

            CurrentState = PlayerStates.PlayerDead;
            isPlayerDead = true;

           SoundController.Static.skateLoop.enabled = false;
           Invoke("GameEnd", 1.5f);


            // x ≥ 1 gives crashLeft, -1..1 gives crash and x ≤ -1 gives crashRight; exactly 1
            // takes the first branch.
            if (thisPosition.x >= 1)
            {
                playerAnimator.SetTrigger("crashLeft");
            }
            else if (thisPosition.x <= 1 && thisPosition.x >= -1)
            {
                playerAnimator.SetTrigger("crash");
            }
            else if (thisPosition.x <= -1)
            {
                playerAnimator.SetTrigger("crashRight");
            }

            // Drops the player to y 0.79 and 1 unit back over 0.3 s.
            iTween.MoveTo(gameObject, iTween.Hash("y", 0.79f, "z", thisPosition.z - 1, "time", 0.3f));

            SoundController.Static.playSoundFromName("Crash");
            SoundController.Static.playSoundFromName("GameEnd");
           
            
            // gameEnded fires at once, for example to stop cars, while the end screen waits for
            // the 1.5 s GameEnd call.
            if (gameEnded != null)
            {
                gameEnded(null, null);
               
            }

        }
    }

    void switchOffMagnet(){

        coinControl.isONMagetPower = false;
        if (switchOFFMagnetPower != null)
        switchOFFMagnetPower(null,null);
    

    }

    /// <summary>
    /// Music volume is set to 0 here and back to 1 by RespwanPlayer.
    /// </summary>
    void GameEnd()
    {


            InGameUIController.Static.GameEnd();
        SoundController.Static.bgSound.volume = 0f;
    }

    bool stopRotatingSkatingBoard;
    public void StopSkateRotating()
    {

        stopRotatingSkatingBoard = true;

    }

    /// <summary>
    /// Called by Invoke 0.9 s after a jump starts.
    /// </summary>
    void PlayJumpSound()
    {
        SoundController.Static.playSoundFromName("Jump");
    }

}
