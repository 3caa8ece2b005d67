/*
 * Shows a control tutorial or goes straight to the countdown, based on the control scheme stored
 * in PlayerPrefs. With buttons selected, it shows the on-screen buttons and starts the countdown.
 * With the accelerometer selected, it hides them and, for the first three runs, walks through
 * tilt, swipe up and swipe down prompts. Update advances through these prompts using boolean
 * flags, so each step fires once and only after the step before it. ActivateCountDown ends every
 * path by showing the countdown and destroying this object two seconds later.
 */
using UnityEngine;
public class Tutorials : MonoBehaviour {

    public GameObject buttonTurorialsParent, accelerationTurorialsParent,leftbuttons_controlesParent,rightbuttons_controlesParent;
    public GameObject left_BtnInfo, right_BtnInfo, jump_BtnInfo, down_BtnInfo;
    bool rightMove, leftMove, upMove, downMove;
    public GameObject left_Arrow, right_Arrow, jump_Arrow, down_Arrow;
    public GameObject swipeUp_Info, swipeDown_Info, tiltDevice_Info;
    /// <summary>
    /// swipeUp is set only when the swipe-up prompt shows, so an up input while the tilt prompt
    /// is showing does nothing.
    /// </summary>
    bool swipeUp, swipeDown, istiltDevice = true, tiltDevice;
    public GameObject countDownParent;
    public TutorialsState currentTutorials;
   
    public enum TutorialsState
    {

        buttonTutorials,
        acceleratorTutorials,
        none

    }

	// Use this for initialization
    void OnEnable()
    {

        // Both tutorial parents are hidden first so only the chosen one ends up visible.
        accelerationTurorialsParent.SetActive(false);
        buttonTurorialsParent.SetActive(false);


        //controlSelection index 0 : Buttons  1: Accelerometer

   
        if (PlayerPrefs.GetInt("ControlSlectionIndex", 0) == 1)
        {
            //if tutorials for Accelerometer
            if (PlayerPrefs.GetInt("AccelerationTutorials", 0) <= 2)
            {
                leftbuttons_controlesParent.SetActive(false);
                rightbuttons_controlesParent.SetActive(false);
                accelerationTurorialsParent.SetActive(true);
                print("Acceleration controle ....." + PlayerPrefs.GetInt("AccelerationTutorials", 0));
                PlayerPrefs.SetInt("AccelerationTutorials", PlayerPrefs.GetInt("AccelerationTutorials", 0) + 1);

                tiltDevice_Info.SetActive(true);
                tiltDevice = true;
                currentTutorials = TutorialsState.acceleratorTutorials;
            }
            else
            {
                leftbuttons_controlesParent.SetActive(false);
                rightbuttons_controlesParent.SetActive(false);
                // A returning accelerometer player skips the prompts and gets the countdown at
                // once.
                ActivateCountDown();
               
            }
        }
        else if (PlayerPrefs.GetInt("ControlSlectionIndex", 0) == 0)
        {
            //if tutorial for buttons
            leftbuttons_controlesParent.SetActive(true);
            rightbuttons_controlesParent.SetActive(true);
            ActivateCountDown();
          

        }
    }
    void Start () {
	
	}

    /// <summary>
    /// Swaps the tilt prompt for the swipe-up prompt; istiltDevice makes every call after the first
    /// do nothing.
    /// </summary>
    void DevicetiltDeactivate()
    {
        if (istiltDevice)
        {
            tiltDevice_Info.SetActive(false);
            tiltDevice = false;

            swipeUp_Info.SetActive(true);
            swipeUp = true;

            istiltDevice = false;

        }
    
    }
	// Update is called once per frame
	void Update () {

        switch (currentTutorials)
        {
            case TutorialsState.acceleratorTutorials:

                // This is queued every frame in this state; the first call after 3 s acts and the
                // rest find istiltDevice false.
                Invoke("DevicetiltDeactivate", 03.0f);

                if (Input.GetKeyDown(KeyCode.UpArrow) || InputController.Static.isJump)
                {
                    if (swipeUp)
                    {
                        swipeUp_Info.SetActive(false);
                      

                        swipeDown_Info.SetActive(true);
                        swipeUp = false;
                        swipeDown = true;
                    }
                }

                // Swipe down only counts after the swipe-up step, and it finishes the tutorial.
                if (Input.GetKeyDown(KeyCode.DownArrow) || InputController.Static.isDown)
                {
                    if (swipeDown)
                    {
                        swipeDown_Info.SetActive(false);
                        swipeDown = false;
                        ActivateCountDown();
                    }
                }

                break;



            // The steps go left, right, jump, down; each key acts only while its own flag is set,
            // and the last one starts the countdown.
            case TutorialsState.buttonTutorials:
                if (Input.GetKeyDown(KeyCode.LeftArrow) || InputController.Static.isLeft)
                {
                    if (leftMove)
                    {
                        LeftInfo_T();
                        left_Arrow.SetActive(false);
                        right_BtnInfo.SetActive(true);
                        leftMove = false;
                        rightMove = true;
                    }

                }

                if (Input.GetKeyDown(KeyCode.RightArrow) || InputController.Static.isRight)
                {
                    if (rightMove)
                    {
                        right_Arrow.SetActive(false);
                        RightInfo_T();
                        jump_BtnInfo.SetActive(true);
                        rightMove = false;
                        upMove = true;
                    }

                }


                if (Input.GetKeyDown(KeyCode.UpArrow) || InputController.Static.isJump)
                {
                    if (upMove)
                    {
                        jump_Arrow.SetActive(false);
                        JumpInfo_T();
                        down_BtnInfo.SetActive(true);
                        upMove = false;
                        downMove = true;
                    }

                }

                if (Input.GetKeyDown(KeyCode.DownArrow) || InputController.Static.isDown)
                {
                    if (downMove)
                    {
                        down_Arrow.SetActive(false);
                        DownInfo_T();
                        downMove = false;
                        ActivateCountDown();
                    }

                }

                break;
        }
        



	}

    /// <summary>
    /// Slides the left hint 15 units left in local space over 3 s and passes RightInfo_T to iTween
    /// as the oncomplete message.
    /// </summary>
    void LeftInfo_T()
    {
        iTween.MoveTo(left_BtnInfo, iTween.Hash("islocal", true, "position", new Vector3(-15, 0, 0),
            "time",3f,"oncomplete","RightInfo_T"));
    }
    /// <summary>
    /// The right hint slides 15 units right, while the jump and down hints below slide 15 units up,
    /// over 3 s, 3 s and 1 s.
    /// </summary>
    void RightInfo_T()
    {
        iTween.MoveTo(right_BtnInfo, iTween.Hash("islocal", true, "position", new Vector3(15, 0, 0), "time", 3f));
    }
    void JumpInfo_T()
    {
        iTween.MoveTo(jump_BtnInfo, iTween.Hash("islocal", true, "position", new Vector3(0, 15, 0), "time", 3f));
    }
    void DownInfo_T()
    {
        iTween.MoveTo(down_BtnInfo, iTween.Hash("islocal", true, "position", new Vector3(0, 15, 0), "time", 1f));
    }


    /// <summary>
    /// May be reached from several paths; destroying the object after 2 s ends the tutorial's
    /// Update.
    /// </summary>
    void ActivateCountDown()
    {
        countDownParent.SetActive(true);
        Destroy(this.gameObject,2.0f);
    }
}
