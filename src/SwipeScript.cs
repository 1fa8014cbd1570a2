/*
 * Runs a spinner round. It reads swipes on the touch screen and turns them into torque on this
 * object's Rigidbody2D. It counts a turn each time the spinner passes a trigger named Counter, and
 * it refreshes the HUD every frame from PlayerPrefs. The saved speed and grease levels set the
 * torque scale and the angular drag, and the spin speed drives the pitch and volume of the Sounds
 * object's AudioSource. A round starts in RetryButton, which grants four swipes; each valid swipe
 * uses one, and once the spinner sleeps the retry panel appears.
 */
using UnityEngine;

using UnityEngine.UI;

public class SwipeScript : MonoBehaviour {
    public Sprite[] spinners;
    Vector2 fingerStartPos = Vector2.zero;
    float fingerStartTime;
    bool isSwipe;
    /// <summary>
    /// Swipe thresholds: a touch counts only if it travels more than 50 screen pixels and ends less
    /// than 0.5 seconds after it began.
    /// </summary>
    float minSwipeDist = 50.0f;
    float maxSwipeTime = 0.5f;
    /// <summary>
    /// Static, so swipeScriptTrue, swipeScriptFalse and RetryButton set it for every instance;
    /// touches are read only while it is true and swipes remain.
    /// </summary>
    public static bool canSpin=false;
    public Text mytext;
    public Text spins;
    public Text rotationSpeed;
    public Text xp;
    public Text totalCoins;
    public Image xpBar;
    /// <summary>
    /// Torque per pixel of swipe, recomputed each frame from the saved speed level.
    /// </summary>
    public float myspeed;
    public static int grees;
    /// <summary>
    /// Turns scored in the current round; RetryButton resets it to 0, and it drives the XP bar and
    /// level-ups.
    /// </summary>
    public static int count = 0;
    public static bool Swiped;
    /// <summary>
    /// Swipes left this round: RetryButton sets it to 4, each valid swipe lowers it by one, and it
    /// is set to 0 when the spinner stops.
    /// </summary>
    public static int numberofSwipes = 0;
    public GameObject reTry;
    public GameObject downObjects;
    public GameObject QuitPage;
    public GameObject Scorepage;
    public GameObject MenuPage;
    // Use this for initialization
    void Start () {
        if(gameConfigs.mee)
        {
            gameConfigs.mee.runActions(gameConfigs.MENU_page, 1);
            PlusButtonsAPIExample.mee.ShoweButtons();
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so 0 is treated as unset and each stat
        // gets its starting value; Upgrade.Start seeds the grease and speed keys the same way.
        if (PlayerPrefs.GetInt("greaseValue") == 0)
        {
            PlayerPrefs.SetInt("greaseValue", 1);
            PlayerPrefs.SetInt("fromgreaseValue", 5);
        }
        if (PlayerPrefs.GetInt("speedValue") == 0)
        {
            PlayerPrefs.SetInt("speedValue", 1);
            PlayerPrefs.SetInt("fromspeedValue", 1);
        }
        if (PlayerPrefs.GetInt("Xp") == 0)
        {
            PlayerPrefs.SetInt("Xp", 1);
        }
        if (PlayerPrefs.GetInt("ExpectedSwipes") == 0)
        {
            PlayerPrefs.SetInt("ExpectedSwipes", 50);
        }
        if (PlayerPrefs.GetInt("mySpinnerNumber") == 0)
        {
            PlayerPrefs.SetInt("mySpinnerNumber", 0);
        }
        canSpin = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Escape is handled only between rounds. GameObject.Find sees only active objects, so if
        // MenuPanel is found the quit page is shown by scaling it to full size; otherwise the
        // score page is swapped for the menu.
        if (Input.GetKeyDown(KeyCode.Escape )&& numberofSwipes == 0)
        {
            if (GameObject.Find("MenuPanel"))
            {
                QuitPage.transform.localScale = Vector3.one;
            }
            else
            {
                Scorepage.SetActive(false);
                MenuPage.SetActive(true);
            }


        }
        // Speed level 1 gives 100 torque per pixel, level 3 gives 200.
        myspeed = 50 + PlayerPrefs.GetInt("speedValue")*50;
        // More grease means less drag, so spins last longer: level 1 gives 1.1 − 1/12 ≈ 1.017,
        // level 10 about 0.267.
        GetComponent<Rigidbody2D>().angularDrag = 1.1f - PlayerPrefs.GetInt("greaseValue")/12f;
        // When the round's count reaches the target, XP rises by one and the target doubles (50,
        // then 100, then 200), so this fires once per threshold and not every frame.
        if (count>= PlayerPrefs.GetInt("ExpectedSwipes") )
        {
            GameObject.Find("Sounds").GetComponent<Sounds>().SetButtonAudio();
            PlayerPrefs.SetInt("Xp", PlayerPrefs.GetInt("Xp") + 1);
            PlayerPrefs.SetInt("ExpectedSwipes", PlayerPrefs.GetInt("ExpectedSwipes") *2);
        }
        // mySpinnerNumber must be a valid index into spinners.
        GetComponent<SpriteRenderer>().sprite = spinners[PlayerPrefs.GetInt("mySpinnerNumber")];
        spins.text = count.ToString();
        rotationSpeed.text = Mathf.Abs(Mathf.RoundToInt(GetComponent<Rigidbody2D>().angularVelocity)) + " RPM";
        
        if (PlayerPrefs.GetInt("totalCoins")>1000)
        {
            // Above 1000 coins the total is shown in thousands with two truncated decimals: 2345
            // becomes "2.34K" and 1050 becomes "1.05K"; exactly 1000 still shows "1000".
            totalCoins.text = PlayerPrefs.GetInt("totalCoins") / 1000 + "." + ((PlayerPrefs.GetInt("totalCoins") % 1000) / 10).ToString("00") + "K";
        }
        else
        {
            totalCoins.text = PlayerPrefs.GetInt("totalCoins").ToString();
        }
        // Progress toward the next XP level: 25 of 50 fills half the bar.
        xpBar.fillAmount = count / (float)PlayerPrefs.GetInt("ExpectedSwipes");
        xp.text = " X " + PlayerPrefs.GetInt("Xp").ToString();
        mytext.text = "SWIPES LEFT : " + numberofSwipes.ToString();
        float spinSpeed = Mathf.Abs(GetComponent<Rigidbody2D>().angularVelocity);
        // Capped at 3000 so that the volume tops out at 1 and the pitch target at 2; the pitch
        // eases toward spinSpeed/1500 with Time.deltaTime as the blend factor rather than jumping.
        if (spinSpeed > 3000) spinSpeed = 3000;
        GameObject.Find("Sounds").GetComponent<AudioSource>().pitch = Mathf.Lerp(GameObject.Find("Sounds").GetComponent<AudioSource>().pitch, spinSpeed / 1500, Time.deltaTime);
        GameObject.Find("Sounds").GetComponent<AudioSource>().volume = spinSpeed / 3000;
        // Swiped is set by a valid swipe, so retry appears only after the player has flicked and
        // the spinner has come to rest. A torque wakes the body at once but turns it only at the
        // next physics step, so sleep, not a zero velocity, tells that it has stopped.
        if(Swiped && GetComponent<Rigidbody2D>().IsSleeping())
        {
            Swiped = false;
            numberofSwipes = 0;
            reTry.SetActive(true);

        }
        if (numberofSwipes > 0 && canSpin==true)
        {
        
        if (Input.touchCount > 0) {
            foreach (Touch touch in Input.touches) {
                switch (touch.phase) {
                case TouchPhase.Began:
                    // Began records where and when the gesture starts; Canceled clears isSwipe so
                    // that touch's Ended is ignored.
                    isSwipe = true;
                    fingerStartTime = Time.time;
                    fingerStartPos = touch.position;
                    break;
                                
                case TouchPhase.Canceled:
                    isSwipe = false;
                    break;
                                
                case TouchPhase.Ended:
                    float gestureTime = Time.time - fingerStartTime;
                    float gestureDist = (touch.position - fingerStartPos).magnitude;
                    // A 200-pixel flick in 0.2 s qualifies; the same flick in 0.6 s, or a 40-pixel
                    // one in any time, does nothing and uses no swipe.
                    if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                        {
                                        
                            Vector2 direction = touch.position - fingerStartPos;
                            Vector2 swipeType = Vector2.zero;
                            // The swipe is reduced to its dominant axis; when both axes are equal
                            // it counts as vertical.
                            if(Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                            {
                                // the swipe is horizontal:
                                swipeType = Vector2.right * Mathf.Sign(direction.x);
                            }
                            else
                            {
                                // the swipe is vertical:
                                swipeType = Vector2.up * Mathf.Sign(direction.y);
                            }

                            // The screen is split into quadrants around the pixel point (500,
                            // 950). Each quadrant sets the torque signs so a swipe turns the
                            // spinner the way pushing a wheel's rim there would; positive torque
                            // is counterclockwise in Unity 2D. A start exactly on x = 500 or y =
                            // 950 falls in no quadrant, so it adds no torque but still uses a
                            // swipe.
                            if (fingerStartPos.x < 500f && fingerStartPos.y < 950f)
                            {
                                if (swipeType.x != 0) {
                                    // MOVE HORIZONTALY
                                    if (swipeType.x > 0) {
                                        // MOVE RIGHT
                                        print("MoveRight");

                                        // Torque scales with the swipe length along the dominant
                                        // axis: 200 pixels at speed level 1 adds 200 × 100 =
                                        // 20000.
                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.x) * myspeed);
                                    } else {
                                        // MOVE LEFT
                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.x) * -myspeed);
                                    }
                                }
                                if (swipeType.y != 0) {
                                    // MOVE VERTICALY
                                    if (swipeType.y > 0) {
                                        // MOVE UP
                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.y) * -myspeed);
                                    } else {
                                        // MOVE DOWN
                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.y) * myspeed);
                                    }
                                }
                            }

                            if (fingerStartPos.x > 500f && fingerStartPos.y < 950f)
                            {
                                if (swipeType.x != 0) {
                                    // MOVE HORIZONTALY
                                    if (swipeType.x > 0) {
                                        // MOVE RIGHT
                                        print("MoveRight");

                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.x) * myspeed);
                                    } else {
                                        // MOVE LEFT
                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.x) * -myspeed);
                                    }


                                }
                                if (swipeType.y != 0) {
                                    // MOVE VERTICALY
                                    if (swipeType.y > 0) {
                                        // MOVE UP
                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.y) * myspeed);
                                    } else {
                                        // MOVE DOWN
                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.y) * -myspeed);
                                    }
                                }

                            }

                            if (fingerStartPos.x < 500f && fingerStartPos.y > 950f)
                            {
                                if (swipeType.x != 0) {
                                    // MOVE HORIZONTALY
                                    if (swipeType.x > 0) {
                                        // MOVE RIGHT
                                        print("MoveRight");

                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.x) *-myspeed);
                                    } else {
                                        // MOVE LEFT
                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.x) * myspeed);
                                    }
                                }
                                if (swipeType.y != 0) {
                                    // MOVE VERTICALY
                                    if (swipeType.y > 0) {
                                        // MOVE UP
                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.y) * -myspeed);
                                    } else {
                                        // MOVE DOWN
                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.y) * myspeed);
                                    }
                                }

                            }

                            if (fingerStartPos.x > 500f && fingerStartPos.y > 950f)
                            {
                                if (swipeType.x != 0) {
                                    // MOVE HORIZONTALY
                                    if (swipeType.x > 0) {
                                        // MOVE RIGHT
                                        print("MoveRight");

                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.x) * -myspeed);
                                    } else {
                                        // MOVE LEFT
                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.x) * myspeed);
                                    }


                                }
                                if (swipeType.y != 0) {
                                    // MOVE VERTICALY
                                    if (swipeType.y > 0) {
                                        // MOVE UP
                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.y) * myspeed);
                                    } else {
                                        // MOVE DOWN
                                        GetComponent<Rigidbody2D>().AddTorque(Mathf.Abs(direction.y) * -myspeed);
                                    }
                                }

                            }
                            // Hides the hint hand after the first valid swipe; once it is
                            // inactive, Find returns null and later swipes skip this step.
                            if (GameObject.Find("Hand"))
                            {
                                GameObject.Find("Hand").SetActive(false);
                            }


                            // Using up the swipe and setting Swiped arms the rest check above,
                            // which ends the round once the spinner sleeps.
                            numberofSwipes--;
                            Swiped = true;
                            downObjects.SetActive(false);
                            
                        }
                                break;
                            }
                        }
                    }
                }

        
    }

    /// <summary>
    /// Each pass through the trigger named Counter scores one turn: the round count goes up, the
    /// current spinner's clip plays (so mySpinnerNumber must also index Sounds.myClips), and the
    /// saved totalSwipes goes up.
    /// </summary>
    void OnTriggerEnter2D(Collider2D Other)
    {
        print(Other.name);
        if (Other.name == "Counter")
        {
            count++;
            GameObject.Find("Sounds").GetComponent<Sounds>().SetAudio(PlayerPrefs.GetInt("mySpinnerNumber"));
            PlayerPrefs.SetInt("totalSwipes", PlayerPrefs.GetInt("totalSwipes")+1);
        }
    }

    /// <summary>
    /// Starts a round with four swipes and resets count to 0 so the XP bar restarts; the saved
    /// ExpectedSwipes target is kept.
    /// </summary>
    public void RetryButton()
    {
            if (gameConfigs.mee)
            {
                gameConfigs.mee.runActions(gameConfigs.INGAME_page, 1);
                PlusButtonsAPIExample.mee.HideButtons();
            }
            GameObject.Find("Sounds").GetComponent<Sounds>().SetButtonAudio();
        numberofSwipes = 4;
        count = 0;
        canSpin = true;
        downObjects.SetActive(true);
    }
  
    public void swipeScriptTrue()
    {
        canSpin=true;
    }
    public void swipeScriptFalse()
    {
        canSpin = false;
    }
}
