/*
 * Runs one race: it shows the car chosen in preferences, snaps the car to one of five lanes from
 * the shared Globals.Lane, changes lanes on arrow keys or screen-half touches, keeps the camera
 * level with the car and runs a clock. Update reads the Globals crash and water flags and, while
 * either is set, starts GameOverFunction. That coroutine stops the clock, saves best time and
 * coins to PlayerPrefs, picks a message and schedules CalcScore to count coins up on screen. The
 * scene-change methods reset the static Globals fields before loading, because those fields
 * outlive the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

[Serializable]
public class CarController : MonoBehaviour
{
    public GameObject Car;
    /// <summary>
    /// Latch set to 1 by a lane change and cleared by releasing an arrow key or the mouse button,
    /// so one press moves at most one lane.
    /// </summary>
    private int moveonce;
    public Rect bounds;
    public GameObject Cam;
    public Text CoinText;
    public Text GameOverMessage;
    public int MessageNumber;
    /// <summary>
    /// Stays 0 until the first game-over pass credits coins, is 1 until the ad counter is bumped
    /// after the three-second wait, then becomes 2; this keeps both steps to once per race.
    /// </summary>
    public int messageonce;
    public Text ScoreCoinText;
    public Text TotalCoinText;
    /// <summary>
    /// Coin total shown on the game-over panel: it is set to the saved total before this race's
    /// coins are added, then raised one by one by CalcScore.
    /// </summary>
    public int TotalCoinsTemp;
    public GameObject CoinTotalSound;
    public Text TimeText;
    /// <summary>
    /// Elapsed time packed as minutes times 100 plus seconds, so the format 00:00 shows it
    /// directly; 125 prints as 01:25.
    /// </summary>
    public int Seconds;
    /// <summary>
    /// Counts seconds within the current minute, from 0 up to 59.
    /// </summary>
    public int RoundUp;
    public Text FinalTimeText;
    public GameObject NewRecord;
    public Text BestTimeText;
    public Rigidbody myBird;
    public Rigidbody Follow;
    public Vector3 rotate = new Vector3(0, 0, 0);
    public int velo;
    public int speedPower = 1;
    public int speedTurn = 1;
    public int ShowLane = 3;
    public GameObject Wheels;
    public GameObject RaceSounds;
    public GameObject GameOverPanel;
    public GameObject[] CarList;
    public GameObject CarBody;
    public GameObject FreeCoinsButton;
    public GameObject FaceBookStuff;
    public GameObject FaceBookStuffLogin;
    /// <summary>
    /// Adds one second, and on the sixtieth tick adds 40 more to roll the seconds part into
    /// minutes: Seconds 59 becomes 60, then 100, which reads 01:00.
    /// </summary>
    public virtual void Clock()
    {
        Seconds++;
        RoundUp++;
        if (RoundUp == 60)
        {
            Seconds += 40;
            RoundUp = 0;
        }
    }

    public virtual void Main()
    {
        // Clock first runs one second from now and then every second, until GameOverFunction
        // cancels it.
        InvokeRepeating("Clock", 1, 1);
    }

    public virtual void Start()
    {
        // Cleared so a value from the last race is not read while this one runs.
        Globals.EndTime = 0;
        // Shows the CarList entry at index CarSelected minus 1 for values 1 to 13; any other value
        // shows none of them.
        if (PlayerPrefs.GetInt("CarSelected") == 1)
            CarList[0].SetActive(true);
        if (PlayerPrefs.GetInt("CarSelected") == 2)
            CarList[1].SetActive(true);
        if (PlayerPrefs.GetInt("CarSelected") == 3)
            CarList[2].SetActive(true);
        if (PlayerPrefs.GetInt("CarSelected") == 4)
            CarList[3].SetActive(true);
        if (PlayerPrefs.GetInt("CarSelected") == 5)
            CarList[4].SetActive(true);
        if (PlayerPrefs.GetInt("CarSelected") == 6)
            CarList[5].SetActive(true);
        if (PlayerPrefs.GetInt("CarSelected") == 7)
            CarList[6].SetActive(true);
        if (PlayerPrefs.GetInt("CarSelected") == 8)
            CarList[7].SetActive(true);
        if (PlayerPrefs.GetInt("CarSelected") == 9)
            CarList[8].SetActive(true);
        if (PlayerPrefs.GetInt("CarSelected") == 10)
            CarList[9].SetActive(true);
        if (PlayerPrefs.GetInt("CarSelected") == 11)
            CarList[10].SetActive(true);
        if (PlayerPrefs.GetInt("CarSelected") == 12)
            CarList[11].SetActive(true);
        if (PlayerPrefs.GetInt("CarSelected") == 13)
            CarList[12].SetActive(true);
        // Looked up only after the chosen car is made active, since FindGameObjectWithTag returns
        // active objects only.
        Wheels = GameObject.FindGameObjectWithTag("Wheelers");
        Car = GameObject.FindGameObjectWithTag("Player");
        CarBody = GameObject.FindGameObjectWithTag("Body");
    }

    public virtual void Update()
    {
        // Both time labels use the packed minutes-and-seconds value, and the best time is stored
        // in the same form.
        TimeText.text = Seconds.ToString("00:00");
        ShowLane = Globals.Lane;
        FinalTimeText.text = "= " + Seconds.ToString("00:00");
        BestTimeText.text = "=" + PlayerPrefs.GetInt("BestTime").ToString("00:00");
        // Each frame the car is snapped to the x of lane Globals.Lane: lanes 1 to 5 sit at -13,
        // -9, -5, -1 and 3, four units apart; any other value leaves x as it is.
        if (ShowLane == 1)
        {
            Vector3 tempPos = Car.transform.position;
            tempPos.x = -13;
            Car.transform.position = tempPos;
        }

        if (ShowLane == 2)
        {
            Vector3 tempPos = Car.transform.position;
            tempPos.x = -9;
            Car.transform.position = tempPos;
        }

        if (ShowLane == 3)
        {
            Vector3 tempPos = Car.transform.position;
            tempPos.x = -5;
            Car.transform.position = tempPos;
        }

        if (ShowLane == 4)
        {
            Vector3 tempPos = Car.transform.position;
            tempPos.x = -1;
            Car.transform.position = tempPos;
        }

        if (ShowLane == 5)
        {
            Vector3 tempPos = Car.transform.position;
            tempPos.x = 3;
            Car.transform.position = tempPos;
        }

        // Runs on every frame while the flag is set, so GameOverFunction is started again each
        // frame; messageonce inside it limits the coin credit and the message to the first start.
        if (Globals.Crashed == 1)
        {
            RaceSounds.SetActive(false);
            Wheels.SetActive(false);
            StartCoroutine_Auto(GameOverFunction());
        }

        // A water ending also hides the car itself, unlike a crash.
        if (Globals.Water == 1)
        {
            Car.SetActive(false);
            RaceSounds.SetActive(false);
            Wheels.SetActive(false);
            StartCoroutine_Auto(GameOverFunction());
        }

        CoinText.text = "x " + Globals.LevelCoins;
        // Zeroes the y component of the rotation quaternion each frame; this is a quaternion
        // component, not an angle in degrees.
        Quaternion rotation = Car.transform.rotation;
        rotation.y = 0;
        Car.transform.rotation = rotation;
        // OnFloor is 1 while the car is higher than 0.25, and every lane change below needs it to
        // be 0.
        if (Car.transform.position.y > 0.25f)
            Globals.OnFloor = 1;
        else
            Globals.OnFloor = 0;
        Vector3 camPos = Cam.transform.position;
        // Keeps the camera 2.3 units behind the car on z; its x and y are left alone.
        camPos.z = Car.transform.position.z - 2.3f;
        Cam.transform.position = camPos;
        // Touch steering works only while the selected UI object is tagged UIbutton.
        if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.tag == "UIbutton")
        {
            // Left half of the screen: a touch there moves one lane left, and a touch anywhere
            // else moves one lane right.
            bounds = new Rect(0, 0, Screen.width / 2, Screen.height);
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && moveonce == 0 && Globals.OnFloor == 0 && Globals.Crashed == 0 && Globals.Water == 0)
            {
                if (bounds.Contains(Input.mousePosition))
                {
                    // Stops at the outer lane: at lane 1 x is -13, below -10, so there is no move;
                    // at lane 2 x is -9, and a move goes to -13 and Lane 1.
                    if (!(Car.transform.position.x < -10))
                    {
                        moveonce = 1;
                        Vector3 tempPos = Car.transform.position;
                        // Moves x by one lane spacing now and also updates Globals.Lane, so the
                        // snap at the top of the next Update agrees with it.
                        tempPos.x = tempPos.x - 4;
                        Car.transform.position = tempPos;
                        Globals.Lane = Globals.Lane - 1;
                        GetComponent<AudioSource>().Play();
                    }
                }
                else
                {
                    // Mirrors the left edge: lane 5 sits at 3, above 2, so the car cannot move
                    // further right.
                    if (!(Car.transform.position.x > 2))
                    {
                        moveonce = 1;
                        Vector3 tempPos = Car.transform.position;
                        tempPos.x = tempPos.x + 4;
                        Car.transform.position = tempPos;
                        Globals.Lane = Globals.Lane + 1;
                        GetComponent<AudioSource>().Play();
                    }
                }
            }
        }

        // Keyboard steering follows the same rules as touch, without the UI check.
        if (Input.GetKeyDown(KeyCode.LeftArrow) && moveonce == 0 && Globals.OnFloor == 0 && Globals.Crashed == 0 && Globals.Water == 0)
        {
            if (!(Car.transform.position.x < -10))
            {
                moveonce = 1;
                Vector3 tempPos = Car.transform.position;
                tempPos.x = tempPos.x - 4;
                Car.transform.position = tempPos;
                Globals.Lane = Globals.Lane - 1;
                GetComponent<AudioSource>().Play();
            }
        }

        if (Input.GetKeyDown(KeyCode.RightArrow) && moveonce == 0 && Globals.OnFloor == 0 && Globals.Crashed == 0 && Globals.Water == 0)
        {
            if (!(Car.transform.position.x > 2))
            {
                moveonce = 1;
                Vector3 tempPos = Car.transform.position;
                tempPos.x = tempPos.x + 4;
                Car.transform.position = tempPos;
                Globals.Lane = Globals.Lane + 1;
                GetComponent<AudioSource>().Play();
            }
        }

        // Key releases clear the latch only while not crashed, but a mouse-button release clears
        // it in every state.
        if (Input.GetKeyUp(KeyCode.RightArrow) && moveonce == 1 && Globals.Crashed == 0)
        {
            moveonce = 0;
        }

        if (Input.GetKeyUp(KeyCode.LeftArrow) && moveonce == 1 && Globals.Crashed == 0)
        {
            moveonce = 0;
        }

        if (Input.GetMouseButtonUp(0))
        {
            moveonce = 0;
        }
    }

    public virtual IEnumerator GameOverFunction()
    {
        // Stops the race clock so Seconds keeps the final time.
        CancelInvoke("Clock");
        Globals.EndTime = Seconds;
        // A longer run beats the record because Seconds only grows during a race; a missing key
        // reads as 0.
        if (Seconds > PlayerPrefs.GetInt("BestTime"))
        {
            NewRecord.SetActive(true);
            PlayerPrefs.SetInt("BestTime", Seconds);
        }

        // These labels are refreshed on each start of the coroutine, which Update triggers every
        // frame after game over, so they follow CalcScore's counting.
        ScoreCoinText.text = "= " + Globals.LevelCoins;
        TotalCoinText.text = "= " + TotalCoinsTemp;
        if (Globals.Crashed == 1 && messageonce == 0)
        {
            messageonce = 1;
            // Keeps the old total for the count-up display, then adds this race's coins to the
            // stored total at once.
            TotalCoinsTemp = PlayerPrefs.GetInt("Coins");
            PlayerPrefs.SetInt("Coins", Globals.LevelCoins + PlayerPrefs.GetInt("Coins"));
            // Range with int bounds excludes 4, so one of the four messages below is picked.
            MessageNumber = UnityEngine.Random.Range(0, 4);
            if (MessageNumber == 0)
                GameOverMessage.text = "Crashed and Burned";
            if (MessageNumber == 1)
                GameOverMessage.text = "Car Totalled";
            if (MessageNumber == 2)
                GameOverMessage.text = "Blown to Smithereens";
            if (MessageNumber == 3)
                GameOverMessage.text = "Completely Wrecked";
            // After four seconds, CalcScore moves one coin from LevelCoins to the display total
            // every 0.03 seconds.
            InvokeRepeating("CalcScore", 4, 0.03f);
            Debug.Log("crash");
        }

        // The same steps for a water ending, with its own messages.
        if (Globals.Water == 1 && messageonce == 0)
        {
            messageonce = 1;
            TotalCoinsTemp = PlayerPrefs.GetInt("Coins");
            PlayerPrefs.SetInt("Coins", Globals.LevelCoins + PlayerPrefs.GetInt("Coins"));
            MessageNumber = UnityEngine.Random.Range(0, 4);
            if (MessageNumber == 0)
                GameOverMessage.text = "Splashed it";
            if (MessageNumber == 1)
                GameOverMessage.text = "into the drink";
            if (MessageNumber == 2)
                GameOverMessage.text = "sunked to the depths";
            if (MessageNumber == 3)
                GameOverMessage.text = "wet wet wet";
            InvokeRepeating("CalcScore", 4, 0.03f);
            Debug.Log("water");
        }

        // Every coroutine started so far waits here, and only the first to resume with messageonce
        // at 1 moves it to 2 and counts the ad.
        yield return new WaitForSeconds(3);
        if (messageonce == 1)
        {
            messageonce = 2;
            Globals.AdCounter++;
            // An interstitial is loaded on every third game over, then the counter starts again.
            if (Globals.AdCounter >= 3)
            {
                AdmobAd.Instance().LoadInterstitialAd();
                Globals.AdCounter = 0;
            }
        }

        // Each resumed coroutine shows the panel, and showing it again has no further effect.
        GameOverPanel.SetActive(true);
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Each call moves one coin: 12 level coins reach the display total in 12 calls, about 0.36
    /// seconds. The coin sound stays on while coins remain and is turned off once LevelCoins is 0.
    /// The stored total was already credited, so this only animates the display.
    /// </summary>
    public virtual void CalcScore()
    {
        Debug.Log("scoring");
        if (Globals.LevelCoins >= 1)
        {
            CoinTotalSound.SetActive(true);
            Globals.LevelCoins = Globals.LevelCoins - 1;
            TotalCoinsTemp = TotalCoinsTemp + 1;
        }
        else
            CoinTotalSound.SetActive(false);
    }

    /// <summary>
    /// Resets the static Globals to start values, then reloads this scene; Lane 3 is the middle
    /// lane at x -5, and OnFloor 1 blocks lane changes until the car is seen at or below 0.25.
    /// </summary>
    public virtual void RestartTrack()
    {
        Globals.OnFloor = 1;
        Globals.Lane = 3;
        Globals.Crashed = 0;
        Globals.Water = 0;
        Globals.LevelCoins = 0;
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Applies the same reset as RestartTrack, then loads the main menu.
    /// </summary>
    public virtual void BackToMainMenu()
    {
        Globals.OnFloor = 1;
        Globals.Lane = 3;
        Globals.Crashed = 0;
        Globals.Water = 0;
        Globals.LevelCoins = 0;
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Applies the same reset before loading the car shop.
    /// </summary>
    public virtual void ToCarShop()
    {
        Globals.OnFloor = 1;
        Globals.Lane = 3;
        Globals.Crashed = 0;
        Globals.Water = 0;
        Globals.LevelCoins = 0;
        Application.LoadLevel("CarShop");
    }

    /// <summary>
    /// Applies the same reset before loading the awards scene.
    /// </summary>
    public virtual void ToAwards()
    {
        Globals.OnFloor = 1;
        Globals.Lane = 3;
        Globals.Crashed = 0;
        Globals.Water = 0;
        Globals.LevelCoins = 0;
        Application.LoadLevel("Awards");
    }

    /// <summary>
    /// Shows the free-coins panel, which FreeCoinsClose hides again.
    /// </summary>
    public virtual void FreeCoins()
    {
        FreeCoinsButton.SetActive(true);
    }

    public virtual void FreeCoinsClose()
    {
        FreeCoinsButton.SetActive(false);
    }

    public virtual void FacebookPanelClose()
    {
        FaceBookStuff.SetActive(false);
    }

    /// <summary>
    /// Hides the login panel along with the main social panel.
    /// </summary>
    public virtual void FacebookLoginPanelClose()
    {
        FaceBookStuff.SetActive(false);
        FaceBookStuffLogin.SetActive(false);
    }
}
