/*
 * Runs a car showroom in which a row of thirteen cars sits on one holder object that slides along
 * x, twenty units per car, so the holder's x offset decides which car is in front. Start places
 * the holder at the saved selection. Each Update frame then fills the name, price, speed and
 * multiplier labels for Globals.CarOnPlatform, sets whether the Buy and Select buttons can be
 * pressed, reads a click or arrow key, and animates a slide. The moveonce field holds the slide
 * state. In this class Globals.CarOnPlatform is set in Start and then changed only when a slide
 * finishes. Ownership, coins and the chosen car live in PlayerPrefs: BuyCar and SelectCar write
 * them and Update reads them back every frame.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ShowRoomManager : MonoBehaviour
{
    /// <summary>
    /// Rewritten every frame from the Coins pref.
    /// </summary>
    public Text TotalCoins;
    /// <summary>
    /// Parent of all cars; slot n sits at x = 10.7 - 20 * (n - 1), so car 1 is at 10.7, car 2 at
    /// -9.3 and car 13 at -229.3.
    /// </summary>
    public GameObject CarsHolder;
    /// <summary>
    /// Slide state: 0 is idle and accepts input, 1 slides toward +x (previous car), 2 slides toward
    /// -x (next car); any new click or arrow key is ignored while it is nonzero.
    /// </summary>
    public int moveonce;
    /// <summary>
    /// Rebuilt each frame as the left half of the screen in pixels; a click inside it steps back
    /// one car, a click outside it steps forward.
    /// </summary>
    public Rect bounds;

    public Vector3 StartPos;
    /// <summary>
    /// Target position of the current slide; only its x is ever changed, while y and z stay as
    /// copied from the holder in Start.
    /// </summary>
    public Vector3 NewPos;
    public int CarOnPad = 1;
    public Text CarName;
    public Text CarPrice;
    /// <summary>
    /// Indexed by car number minus one, so it must hold at least 13 entries for the branches in
    /// Update and BuyCar; CarNames has the same requirement.
    /// </summary>
    public int[] CarPrices;
    public Text CarSpeed;
    public Text CarMulti;
    public string[] CarNames;
    /// <summary>
    /// Its Button.interactable flag is recomputed every frame in Update, and BuyCar relies on that
    /// flag as its only guard.
    /// </summary>
    public GameObject BuyButton;
    public GameObject SelectButton;
    /// <summary>
    /// Its AudioSource plays each time a slide starts.
    /// </summary>
    public GameObject PickCarSound;
    public int ShowMeCarNumber;
    public int CarOnPlatform;
    /// <summary>
    /// Shown by FreeCoins and hidden by FreeCoinsClose.
    /// </summary>
    public GameObject FreeCoinsButton;
    public GameObject FaceBookStuff;
    public GameObject FaceBookStuffLogin;


    public virtual void Start()
    {


        // PlayerPrefs.GetInt returns 0 when the key is absent, so on a first run with no saved
        // choice none of the branches below match, the holder keeps its scene position and
        // CarOnPlatform stays 0 until a slide changes it.
        Globals.CarOnPlatform = PlayerPrefs.GetInt("CarSelected");

        // Each branch puts the holder at the slot of the saved car; for example, CarSelected 4
        // gives x = 10.7 - 20 * 3 = -49.3.
        if ((Globals.CarOnPlatform == 1))
        {
            // Only x is changed, so y and z keep the holder's scene values.
            Vector3 v = CarsHolder.transform.position;
            v.x = 10.7f;
            CarsHolder.transform.position = v;
        }

        if ((Globals.CarOnPlatform == 2))
        {
            Vector3 v = CarsHolder.transform.position;
            v.x = -9.3f;
            CarsHolder.transform.position = v;
        }
        if ((Globals.CarOnPlatform == 3))
        {
            Vector3 v = CarsHolder.transform.position;
            v.x = -29.3f;
            CarsHolder.transform.position = v;
        }
        if ((Globals.CarOnPlatform == 4))
        {
            Vector3 v = CarsHolder.transform.position;
            v.x = -49.3f;
            CarsHolder.transform.position = v;
        }
        if ((Globals.CarOnPlatform == 5))
        {
            Vector3 v = CarsHolder.transform.position;
            v.x = -69.3f;
            CarsHolder.transform.position = v;
        }
        if ((Globals.CarOnPlatform == 6))
        {
            Vector3 v = CarsHolder.transform.position;
            v.x = -89.3f;
            CarsHolder.transform.position = v;
        }
        if ((Globals.CarOnPlatform == 7))
        {
            Vector3 v = CarsHolder.transform.position;
            v.x = -109.3f;
            CarsHolder.transform.position = v;
        }
        if ((Globals.CarOnPlatform == 8))
        {
            Vector3 v = CarsHolder.transform.position;
            v.x = -129.3f;
            CarsHolder.transform.position = v;
        }
        if ((Globals.CarOnPlatform == 9))
        {
            Vector3 v = CarsHolder.transform.position;
            v.x = -149.3f;
            CarsHolder.transform.position = v;
        }
        if ((Globals.CarOnPlatform == 10))
        {
            Vector3 v = CarsHolder.transform.position;
            v.x = -169.3f;
            CarsHolder.transform.position = v;
        }
        if ((Globals.CarOnPlatform == 11))
        {
            Vector3 v = CarsHolder.transform.position;
            v.x = -189.3f;
            CarsHolder.transform.position = v;
        }
        if ((Globals.CarOnPlatform == 12))
        {
            Vector3 v = CarsHolder.transform.position;
            v.x = -209.3f;
            CarsHolder.transform.position = v;
        }
        if ((Globals.CarOnPlatform == 13))
        {
            Vector3 v = CarsHolder.transform.position;
            v.x = -229.3f;
            CarsHolder.transform.position = v;
        }

        // Taken after the placement, so the first slide target starts from the saved car's slot
        // rather than from the scene position.
        StartPos = CarsHolder.transform.position;
        NewPos = StartPos;

        // Car 1 is granted on every visit, so it always counts as owned and can be selected
        // without buying; this also restores it after ClearPref.
        PlayerPrefs.SetInt("CarOwned1", 1);
    }

    /// <summary>
    /// Runs every frame in three steps: refresh labels and buttons for the car in front, handle at
    /// most one navigation input, then advance any running slide. The label step runs before the
    /// slide step, so on the frame a slide finishes the labels still show the previous car and
    /// catch up on the next frame.
    /// </summary>
    public virtual void Update()
    {

        {
            ShowMeCarNumber = PlayerPrefs.GetInt("CarSelected");
            CarOnPlatform = Globals.CarOnPlatform;

            StartPos = CarsHolder.transform.position;




            // Car 1 has no price or Buy logic. Start always stores CarOwned1 = 1, so its label
            // reads Owned, or Selected if it is the saved choice.
            if ((Globals.CarOnPlatform == 1))
            {

                CarName.text = CarNames[0];
                if ((PlayerPrefs.GetInt("CarOwned1") == 1))
                    CarPrice.text = "Owned";
                CarSpeed.text = "66";
                CarMulti.text = "x 1";

                // Select can be pressed only for an owned car that is not already the saved
                // choice.
                if (((PlayerPrefs.GetInt("CarOwned1") == 1)
                            && (PlayerPrefs.GetInt("CarSelected") != 1)))
                    SelectButton.GetComponent<Button>().interactable = true;
                else
                    SelectButton.GetComponent<Button>().interactable = false;

                // Checked after the Owned text so that Selected overrides it, and Select is
                // disabled again.
                if ((PlayerPrefs.GetInt("CarSelected") == 1))
                {
                    CarPrice.text = "Selected";
                    SelectButton.GetComponent<Button>().interactable = false;
                }
            }


            // Cars 2 to 13 repeat one pattern with their own CarOwnedN key, the name at
            // CarNames[N-1], the price at CarPrices[N-1], and fixed speed and multiplier strings;
            // for example, an unowned car 5 priced 3000 shows "$3000".
            if ((Globals.CarOnPlatform == 2))
            {

                CarName.text = CarNames[1];
                if ((PlayerPrefs.GetInt("CarOwned2") == 1))
                    CarPrice.text = "Owned";
                else
                    CarPrice.text = "$" + CarPrices[Globals.CarOnPlatform - 1].ToString();
                CarSpeed.text = "66";
                CarMulti.text = "x 1";

                // Buy can be pressed only when the car is not owned (a missing key reads as 0) and
                // the Coins pref covers the price; for example, 2500 coins against a price of 3000
                // leaves it disabled.
                if (((PlayerPrefs.GetInt("CarOwned2") == 0)
                            && (PlayerPrefs.GetInt("Coins") >= CarPrices[Globals.CarOnPlatform - 1])))
                    BuyButton.GetComponent<Button>().interactable = true;
                else
                    BuyButton.GetComponent<Button>().interactable = false;

                if (((PlayerPrefs.GetInt("CarOwned2") == 1)
                            && (PlayerPrefs.GetInt("CarSelected") != 2)))
                    SelectButton.GetComponent<Button>().interactable = true;
                else
                    SelectButton.GetComponent<Button>().interactable = false;

                if ((PlayerPrefs.GetInt("CarSelected") == 2))
                {
                    CarPrice.text = "Selected";
                    SelectButton.GetComponent<Button>().interactable = false;
                }
            }

            // From here on the branches differ only in key, array index and the fixed speed and
            // multiplier text.
            if ((Globals.CarOnPlatform == 3))
            {

                CarName.text = CarNames[2];
                if ((PlayerPrefs.GetInt("CarOwned3") == 1))
                    CarPrice.text = "Owned";
                else
                    CarPrice.text = "$" + CarPrices[Globals.CarOnPlatform - 1].ToString();

                // Speed and multiplier are literal text written per car, not read from any array.
                CarSpeed.text = "55";
                CarMulti.text = "x 2";

                if (((PlayerPrefs.GetInt("CarOwned3") == 0)
                            && (PlayerPrefs.GetInt("Coins") >= CarPrices[Globals.CarOnPlatform - 1])))
                    BuyButton.GetComponent<Button>().interactable = true;
                else
                    BuyButton.GetComponent<Button>().interactable = false;

                if (((PlayerPrefs.GetInt("CarOwned3") == 1)
                            && (PlayerPrefs.GetInt("CarSelected") != 3)))
                    SelectButton.GetComponent<Button>().interactable = true;
                else
                    SelectButton.GetComponent<Button>().interactable = false;

                if ((PlayerPrefs.GetInt("CarSelected") == 3))
                {
                    CarPrice.text = "Selected";
                    SelectButton.GetComponent<Button>().interactable = false;
                }
            }


            if ((Globals.CarOnPlatform == 4))
            {

                CarName.text = CarNames[3];
                if ((PlayerPrefs.GetInt("CarOwned4") == 1))
                    CarPrice.text = "Owned";
                else
                    CarPrice.text = "$" + CarPrices[Globals.CarOnPlatform - 1].ToString();

                CarSpeed.text = "66";
                CarMulti.text = "x 2";

                if (((PlayerPrefs.GetInt("CarOwned4") == 0)
                            && (PlayerPrefs.GetInt("Coins") >= CarPrices[Globals.CarOnPlatform - 1])))
                    BuyButton.GetComponent<Button>().interactable = true;
                else
                    BuyButton.GetComponent<Button>().interactable = false;

                if (((PlayerPrefs.GetInt("CarOwned4") == 1)
                            && (PlayerPrefs.GetInt("CarSelected") != 4)))
                    SelectButton.GetComponent<Button>().interactable = true;
                else
                    SelectButton.GetComponent<Button>().interactable = false;

                if ((PlayerPrefs.GetInt("CarSelected") == 4))
                {
                    CarPrice.text = "Selected";
                    SelectButton.GetComponent<Button>().interactable = false;
                }
            }


            if ((Globals.CarOnPlatform == 5))
            {

                CarName.text = CarNames[4];
                if ((PlayerPrefs.GetInt("CarOwned5") == 1))
                    CarPrice.text = "Owned";
                else
                    CarPrice.text = "$" + CarPrices[Globals.CarOnPlatform - 1].ToString();
                CarSpeed.text = "70";
                CarMulti.text = "x 2";

                if (((PlayerPrefs.GetInt("CarOwned5") == 0)
                            && (PlayerPrefs.GetInt("Coins") >= CarPrices[Globals.CarOnPlatform - 1])))
                    BuyButton.GetComponent<Button>().interactable = true;
                else
                    BuyButton.GetComponent<Button>().interactable = false;

                if (((PlayerPrefs.GetInt("CarOwned5") == 1)
                            && (PlayerPrefs.GetInt("CarSelected") != 5)))
                    SelectButton.GetComponent<Button>().interactable = true;
                else
                    SelectButton.GetComponent<Button>().interactable = false;

                if ((PlayerPrefs.GetInt("CarSelected") == 5))
                {
                    CarPrice.text = "Selected";
                    SelectButton.GetComponent<Button>().interactable = false;
                }
            }


            if ((Globals.CarOnPlatform == 6))
            {

                CarName.text = CarNames[5];
                if ((PlayerPrefs.GetInt("CarOwned6") == 1))
                    CarPrice.text = "Owned";
                else
                    CarPrice.text = "$" + CarPrices[Globals.CarOnPlatform - 1].ToString();
                CarSpeed.text = "78";
                CarMulti.text = "x 2";

                if (((PlayerPrefs.GetInt("CarOwned6") == 0)
                            && (PlayerPrefs.GetInt("Coins") >= CarPrices[Globals.CarOnPlatform - 1])))
                    BuyButton.GetComponent<Button>().interactable = true;
                else
                    BuyButton.GetComponent<Button>().interactable = false;

                if (((PlayerPrefs.GetInt("CarOwned6") == 1)
                            && (PlayerPrefs.GetInt("CarSelected") != 6)))
                    SelectButton.GetComponent<Button>().interactable = true;
                else
                    SelectButton.GetComponent<Button>().interactable = false;

                if ((PlayerPrefs.GetInt("CarSelected") == 6))
                {
                    CarPrice.text = "Selected";
                    SelectButton.GetComponent<Button>().interactable = false;
                }
            }


            if ((Globals.CarOnPlatform == 7))
            {

                CarName.text = CarNames[6];
                if ((PlayerPrefs.GetInt("CarOwned7") == 1))
                    CarPrice.text = "Owned";
                else
                    CarPrice.text = "$" + CarPrices[Globals.CarOnPlatform - 1].ToString();
                CarSpeed.text = "80";
                CarMulti.text = "x 3";

                if (((PlayerPrefs.GetInt("CarOwned7") == 0)
                            && (PlayerPrefs.GetInt("Coins") >= CarPrices[Globals.CarOnPlatform - 1])))
                    BuyButton.GetComponent<Button>().interactable = true;
                else
                    BuyButton.GetComponent<Button>().interactable = false;

                if (((PlayerPrefs.GetInt("CarOwned7") == 1)
                            && (PlayerPrefs.GetInt("CarSelected") != 7)))
                    SelectButton.GetComponent<Button>().interactable = true;
                else
                    SelectButton.GetComponent<Button>().interactable = false;

                if ((PlayerPrefs.GetInt("CarSelected") == 7))
                {
                    CarPrice.text = "Selected";
                    SelectButton.GetComponent<Button>().interactable = false;
                }
            }


            if ((Globals.CarOnPlatform == 8))
            {

                CarName.text = CarNames[7];
                if ((PlayerPrefs.GetInt("CarOwned8") == 1))
                    CarPrice.text = "Owned";
                else
                    CarPrice.text = "$" + CarPrices[Globals.CarOnPlatform - 1].ToString();
                CarSpeed.text = "90";
                CarMulti.text = "x 3";

                if (((PlayerPrefs.GetInt("CarOwned8") == 0)
                            && (PlayerPrefs.GetInt("Coins") >= CarPrices[Globals.CarOnPlatform - 1])))
                    BuyButton.GetComponent<Button>().interactable = true;
                else
                    BuyButton.GetComponent<Button>().interactable = false;

                if (((PlayerPrefs.GetInt("CarOwned8") == 1)
                            && (PlayerPrefs.GetInt("CarSelected") != 8)))
                    SelectButton.GetComponent<Button>().interactable = true;
                else
                    SelectButton.GetComponent<Button>().interactable = false;

                if ((PlayerPrefs.GetInt("CarSelected") == 8))
                {
                    CarPrice.text = "Selected";
                    SelectButton.GetComponent<Button>().interactable = false;
                }
            }

            if ((Globals.CarOnPlatform == 9))
            {

                CarName.text = CarNames[8];
                if ((PlayerPrefs.GetInt("CarOwned9") == 1))
                    CarPrice.text = "Owned";
                else
                    CarPrice.text = "$" + CarPrices[Globals.CarOnPlatform - 1].ToString();
                CarSpeed.text = "80";
                CarMulti.text = "x 4";

                if (((PlayerPrefs.GetInt("CarOwned9") == 0)
                            && (PlayerPrefs.GetInt("Coins") >= CarPrices[Globals.CarOnPlatform - 1])))
                    BuyButton.GetComponent<Button>().interactable = true;
                else
                    BuyButton.GetComponent<Button>().interactable = false;

                if (((PlayerPrefs.GetInt("CarOwned9") == 1)
                            && (PlayerPrefs.GetInt("CarSelected") != 9)))
                    SelectButton.GetComponent<Button>().interactable = true;
                else
                    SelectButton.GetComponent<Button>().interactable = false;

                if ((PlayerPrefs.GetInt("CarSelected") == 9))
                {
                    CarPrice.text = "Selected";
                    SelectButton.GetComponent<Button>().interactable = false;
                }
            }


            // Cars 10 to 13 use two-digit keys such as CarOwned10. Each key is written as literal
            // text in its branch, so adding a car needs a new branch here, in Start and in BuyCar.
            if ((Globals.CarOnPlatform == 10))
            {

                CarName.text = CarNames[9];
                if ((PlayerPrefs.GetInt("CarOwned10") == 1))
                    CarPrice.text = "Owned";
                else
                    CarPrice.text = "$" + CarPrices[Globals.CarOnPlatform - 1].ToString();
                CarSpeed.text = "100";
                CarMulti.text = "x 4";

                if (((PlayerPrefs.GetInt("CarOwned10") == 0)
                            && (PlayerPrefs.GetInt("Coins") >= CarPrices[Globals.CarOnPlatform - 1])))
                    BuyButton.GetComponent<Button>().interactable = true;
                else
                    BuyButton.GetComponent<Button>().interactable = false;

                if (((PlayerPrefs.GetInt("CarOwned10") == 1)
                            && (PlayerPrefs.GetInt("CarSelected") != 10)))
                    SelectButton.GetComponent<Button>().interactable = true;
                else
                    SelectButton.GetComponent<Button>().interactable = false;

                if ((PlayerPrefs.GetInt("CarSelected") == 10))
                {
                    CarPrice.text = "Selected";
                    SelectButton.GetComponent<Button>().interactable = false;
                }
            }


            if ((Globals.CarOnPlatform == 11))
            {

                CarName.text = CarNames[10];
                if ((PlayerPrefs.GetInt("CarOwned11") == 1))
                    CarPrice.text = "Owned";
                else
                    CarPrice.text = "$" + CarPrices[Globals.CarOnPlatform - 1].ToString();
                CarSpeed.text = "140";
                CarMulti.text = "x 4";

                if (((PlayerPrefs.GetInt("CarOwned11") == 0)
                            && (PlayerPrefs.GetInt("Coins") >= CarPrices[Globals.CarOnPlatform - 1])))
                    BuyButton.GetComponent<Button>().interactable = true;
                else
                    BuyButton.GetComponent<Button>().interactable = false;

                if (((PlayerPrefs.GetInt("CarOwned11") == 1)
                            && (PlayerPrefs.GetInt("CarSelected") != 11)))
                    SelectButton.GetComponent<Button>().interactable = true;
                else
                    SelectButton.GetComponent<Button>().interactable = false;

                if ((PlayerPrefs.GetInt("CarSelected") == 11))
                {
                    CarPrice.text = "Selected";
                    SelectButton.GetComponent<Button>().interactable = false;
                }
            }

            if ((Globals.CarOnPlatform == 12))
            {

                CarName.text = CarNames[11];
                if ((PlayerPrefs.GetInt("CarOwned12") == 1))
                    CarPrice.text = "Owned";
                else
                    CarPrice.text = "$" + CarPrices[Globals.CarOnPlatform - 1].ToString();
                CarSpeed.text = "145";
                CarMulti.text = "x 5";

                if (((PlayerPrefs.GetInt("CarOwned12") == 0)
                            && (PlayerPrefs.GetInt("Coins") >= CarPrices[Globals.CarOnPlatform - 1])))
                    BuyButton.GetComponent<Button>().interactable = true;
                else
                    BuyButton.GetComponent<Button>().interactable = false;

                if (((PlayerPrefs.GetInt("CarOwned12") == 1)
                            && (PlayerPrefs.GetInt("CarSelected") != 12)))
                    SelectButton.GetComponent<Button>().interactable = true;
                else
                    SelectButton.GetComponent<Button>().interactable = false;

                if ((PlayerPrefs.GetInt("CarSelected") == 12))
                {
                    CarPrice.text = "Selected";
                    SelectButton.GetComponent<Button>().interactable = false;
                }
            }

            // Car 13 is the last slot. Its holder x of -229.3 is the lowest value the step-back
            // check accepts, and the step-forward check refuses to go past it.
            if ((Globals.CarOnPlatform == 13))
            {

                CarName.text = CarNames[12];
                if ((PlayerPrefs.GetInt("CarOwned13") == 1))
                    CarPrice.text = "Owned";
                else
                    CarPrice.text = "$" + CarPrices[Globals.CarOnPlatform - 1].ToString();
                CarSpeed.text = "145";
                CarMulti.text = "x 5";

                if (((PlayerPrefs.GetInt("CarOwned13") == 0)
                            && (PlayerPrefs.GetInt("Coins") >= CarPrices[Globals.CarOnPlatform - 1])))
                    BuyButton.GetComponent<Button>().interactable = true;
                else
                    BuyButton.GetComponent<Button>().interactable = false;

                if (((PlayerPrefs.GetInt("CarOwned13") == 1)
                            && (PlayerPrefs.GetInt("CarSelected") != 13)))
                    SelectButton.GetComponent<Button>().interactable = true;
                else
                    SelectButton.GetComponent<Button>().interactable = false;

                if ((PlayerPrefs.GetInt("CarSelected") == 13))
                {
                    CarPrice.text = "Selected";
                    SelectButton.GetComponent<Button>().interactable = false;
                }
            }


            // Shows the stored coin total after "= ".
            TotalCoins.text = "= " + PlayerPrefs.GetInt("Coins");

            // Screen.width / 2 is integer division, so a 1081-pixel-wide screen gives a left
            // region 540 pixels wide. Input.mousePosition is in pixels from the bottom-left
            // corner, the same space as this rect.
            bounds = new Rect(0, 0, Screen.width / 2, Screen.height);



            if (Input.GetMouseButtonDown(0))
            {
                {
                    // A click counts only when idle and only when the EventSystem's selected
                    // object is tagged UIbutton, so a click with nothing selected does nothing.
                    // The screen half of the click then picks the direction.
                    if (((moveonce == 0)
                                && (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != null)
                                && (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.tag == "UIbutton")))
                    {
                        if (bounds.Contains(Input.mousePosition))
                        {
                            {
                                // The holder must be at car 2 or later (x from -229.3 to -9.3) to
                                // step back; at car 1's 10.7 nothing happens.
                                if ((CarsHolder.transform.position.x >= -229.3f))
                                    if ((CarsHolder.transform.position.x <= -9.3f))
                                    {


                                        // When the last target was car 3's slot, the target is set
                                        // straight to car 2's -9.3. Otherwise it is the current x
                                        // plus 20, so -49.3 becomes -29.3.
                                        if ((NewPos.x == -29.3f)) {
                                            NewPos.x = -9.3f;
                                            PickCarSound.GetComponent<AudioSource>().Play();
                                        }
                                        else
                                        {
                                            NewPos.x = (CarsHolder.transform.position.x + 20);
                                            PickCarSound.GetComponent<AudioSource>().Play();
                                        }


                                        // Starts the +x slide below and blocks further input until
                                        // it ends.
                                        moveonce = 1;
                                    }
                            }
                        }
                        else
                        {
                            {
                                // The holder must be at car 12 or earlier (x from -209.3 to 10.7)
                                // to step forward, so car 13 never moves past -229.3.
                                if ((CarsHolder.transform.position.x <= 10.7f))
                                    if ((CarsHolder.transform.position.x >= -209.3f))
                                    {

                                        // For example, from car 1 at 10.7 the target becomes -9.3.
                                        NewPos.x = (CarsHolder.transform.position.x - 20);
                                        PickCarSound.GetComponent<AudioSource>().Play();

                                        moveonce = 2;
                                    }
                            }
                        }
                    }
                }
            }
            // Works like a left-half click but has no UI selection requirement.
            if (Input.GetKeyDown(KeyCode.LeftArrow) && (moveonce == 0))
            {
                if ((CarsHolder.transform.position.x >= -229.3f))
                    if ((CarsHolder.transform.position.x <= -9.3f))
                    {


                        if ((NewPos.x == -29.3f)) {
                            NewPos.x = -9.3f;
                            PickCarSound.GetComponent<AudioSource>().Play();
                        }
                        else
                        {
                            NewPos.x = (CarsHolder.transform.position.x + 20);
                            PickCarSound.GetComponent<AudioSource>().Play();
                        }


                        moveonce = 1;
                    }
            }
            // Works like a right-half click, again without the UI selection requirement.
            if (Input.GetKeyDown(KeyCode.RightArrow) && (moveonce == 0))
            {
                if ((CarsHolder.transform.position.x <= 10.7f))
                    if ((CarsHolder.transform.position.x >= -209.3f))
                    {

                        NewPos.x = (CarsHolder.transform.position.x - 20);
                        PickCarSound.GetComponent<AudioSource>().Play();

                        moveonce = 2;
                    }
            }
            // Moves at 50 units per second, so a 20-unit step takes about 0.4 s, or about 24
            // frames at 60 fps. Once x passes the target it is snapped to the target to remove any
            // overshoot, the state returns to idle, and only then does CarOnPlatform go down by
            // one.
            if ((moveonce == 1))
            {
                // Translate uses the holder's local axes by default, so this expects the holder's
                // right axis to line up with world x.
                if ((CarsHolder.transform.position.x <= NewPos.x))
                    CarsHolder.transform.Translate((Vector3.right
                                    * (Time.deltaTime * 50)));
                else
                {
                    moveonce = 0;
                    Vector3 v = CarsHolder.transform.position;
                    v.x = NewPos.x;
                    CarsHolder.transform.position = v;
                    --Globals.CarOnPlatform;
                }

            }
            // Mirror of the +x slide. When it finishes, CarOnPlatform goes up by one; for example,
            // it becomes 5 once the holder reaches -69.3 from car 4.
            if ((moveonce == 2))
            {

                if ((CarsHolder.transform.position.x >= NewPos.x))
                    CarsHolder.transform.Translate((-Vector3.right
                                    * (Time.deltaTime * 50)));
                else
                {
                    moveonce = 0;
                    Vector3 v = CarsHolder.transform.position;
                    v.x = NewPos.x;
                    CarsHolder.transform.position = v;
                    ++Globals.CarOnPlatform;
                }
            }
        }
    }

    /// <summary>
    /// Resets five Globals fields to fixed starting values before loading the MainMenu scene.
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
    /// Charges the price of the car in front and marks that car owned. It does not check coins or
    /// ownership itself; the Buy button state set in Update is the gate. Car 1, or any number
    /// outside 2 to 13, matches no branch and changes nothing. For example, 5000 coins and a price
    /// of 3000 leave the Coins pref at 2000.
    /// </summary>
    public virtual void BuyCar()
    {
        if ((Globals.CarOnPlatform == 2))
        {
            PlayerPrefs.SetInt("CarOwned2", 1);
            PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - CarPrices[Globals.CarOnPlatform - 1]));
            // The purchase sound comes from this object's own AudioSource, separate from the slide
            // sound.
            gameObject.GetComponent<AudioSource>().Play();
        }
        if ((Globals.CarOnPlatform == 3))
        {
            PlayerPrefs.SetInt("CarOwned3", 1);
            PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - CarPrices[Globals.CarOnPlatform - 1]));
            gameObject.GetComponent<AudioSource>().Play();
        }
        if ((Globals.CarOnPlatform == 4))
        {
            PlayerPrefs.SetInt("CarOwned4", 1);
            PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - CarPrices[Globals.CarOnPlatform - 1]));
            gameObject.GetComponent<AudioSource>().Play();
        }
        if ((Globals.CarOnPlatform == 5))
        {
            PlayerPrefs.SetInt("CarOwned5", 1);
            PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - CarPrices[Globals.CarOnPlatform - 1]));
            gameObject.GetComponent<AudioSource>().Play();
        }
        if ((Globals.CarOnPlatform == 6))
        {
            PlayerPrefs.SetInt("CarOwned6", 1);
            PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - CarPrices[Globals.CarOnPlatform - 1]));
            gameObject.GetComponent<AudioSource>().Play();
        }
        if ((Globals.CarOnPlatform == 7))
        {
            PlayerPrefs.SetInt("CarOwned7", 1);
            PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - CarPrices[Globals.CarOnPlatform - 1]));
            gameObject.GetComponent<AudioSource>().Play();
        }
        if ((Globals.CarOnPlatform == 8))
        {
            PlayerPrefs.SetInt("CarOwned8", 1);
            PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - CarPrices[Globals.CarOnPlatform - 1]));
            gameObject.GetComponent<AudioSource>().Play();
        }
        if ((Globals.CarOnPlatform == 9))
        {
            PlayerPrefs.SetInt("CarOwned9", 1);
            PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - CarPrices[Globals.CarOnPlatform - 1]));
            gameObject.GetComponent<AudioSource>().Play();
        }
        if ((Globals.CarOnPlatform == 10))
        {
            PlayerPrefs.SetInt("CarOwned10", 1);
            PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - CarPrices[Globals.CarOnPlatform - 1]));
            gameObject.GetComponent<AudioSource>().Play();
        }
        if ((Globals.CarOnPlatform == 11))
        {
            PlayerPrefs.SetInt("CarOwned11", 1);
            PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - CarPrices[Globals.CarOnPlatform - 1]));
            gameObject.GetComponent<AudioSource>().Play();
        }
        if ((Globals.CarOnPlatform == 12))
        {
            PlayerPrefs.SetInt("CarOwned12", 1);
            PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - CarPrices[Globals.CarOnPlatform - 1]));
            gameObject.GetComponent<AudioSource>().Play();
        }
        if ((Globals.CarOnPlatform == 13))
        {
            PlayerPrefs.SetInt("CarOwned13", 1);
            PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - CarPrices[Globals.CarOnPlatform - 1]));
            gameObject.GetComponent<AudioSource>().Play();
        }



    }

    /// <summary>
    /// Saves the car in front as the choice without an ownership check of its own; Update keeps
    /// Select disabled unless the car is owned and not already chosen. Start reads this key on the
    /// next visit to place the holder.
    /// </summary>
    public virtual void SelectCar()
    {
        PlayerPrefs.SetInt("CarSelected", Globals.CarOnPlatform);
        SelectButton.GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Shows the FreeCoinsButton object; FreeCoinsClose hides it again.
    /// </summary>
    public virtual void FreeCoins()
    {
        FreeCoinsButton.SetActive(true);
    }

    public virtual void FreeCoinsClose()
    {
        FreeCoinsButton.SetActive(false);
    }

    /// <summary>
    /// Wipes every pref, including all CarOwnedN keys, then seeds 26000 coins and sets car 1 as the
    /// choice. CarOwned1 comes back the next time Start runs.
    /// </summary>
    public virtual void ClearPref()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Coins", 26000);
        PlayerPrefs.SetInt("CarSelected", 1);
    }

    /// <summary>
    /// Applies the same five resets as BackToMainMenu, then loads the Race scene.
    /// </summary>
    public virtual void BackToRace()
    {
        Globals.OnFloor = 1;
        Globals.Lane = 3;
        Globals.Crashed = 0;
        Globals.Water = 0;
        Globals.LevelCoins = 0;
        Application.LoadLevel("Race");
    }

    /// <summary>
    /// Hides only the FaceBookStuff panel; the login variant below also hides FaceBookStuffLogin.
    /// </summary>
    public virtual void FacebookPanelClose()
    {
        FaceBookStuff.SetActive(false);
    }
    public virtual void FacebookLoginPanelClose() {
        FaceBookStuff.SetActive(false);
        FaceBookStuffLogin.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
