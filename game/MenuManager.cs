/*
 * Drives the main menu. On start it asks for a games-service login when needed, fills default
 * Music and Sounds settings, resets the shared ChoiceMade lock and shows the selected car.
 * Settings, Music and Sounds keep the switch sprites in step with the stored On or Off strings.
 * ClickCarRace and ClickCarShop share ChoiceMade with the ClickRace and ClickCarShop components,
 * so only the first choice plays its animation and then loads a scene two seconds later.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[Serializable]
public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every menu handler shares it and it outlives scene loads; Start sets it back to
    /// 0.
    /// </summary>
    [NonSerialized]
    public static int ChoiceMade;
    public GameObject[] CarList;
    public int ShowMeCar;
    public string ShowMusic = "On";
    public int opened;
    public GameObject SettingsButton;
    public GameObject FreeCoinsButton;
    public GameObject MusicSwitch;
    public GameObject SoundsSwitch;
    public Sprite OnImage;
    public Sprite OffImage;
    public GameObject Car;
    public int once;
    public GameObject StartCarSound;
    public GameObject FaceBookStuff;
    public GameObject FaceBookStuffLogin;
    public virtual void Start()
    {
        // Asks for a login only when neither the shared flag nor the service reports one.
        if (Globals.GPSloggedOn == 0 && GoogleGPGS.Instance().IsUserLoggedIn() == false)
            GoogleGPGS.Instance().Login();
        // A missing key reads as an empty string, so on a first run both settings default to On.
        if (PlayerPrefs.GetString("Music") == string.Empty)
            PlayerPrefs.SetString("Music", "On");
        if (PlayerPrefs.GetString("Sounds") == string.Empty)
            PlayerPrefs.SetString("Sounds", "On");
        ChoiceMade = 0;
        // A missing key reads as 0, so car 1, which is CarList index 0, becomes the default.
        if (PlayerPrefs.GetInt("CarSelected") == 0)
            PlayerPrefs.SetInt("CarSelected", 1);
        ShowMeCar = PlayerPrefs.GetInt("CarSelected");
        // Values 1 to 13 show CarList entries 0 to 12; any other value shows none of them.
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
    }

    public virtual void Update()
    {
        ShowMusic = PlayerPrefs.GetString("Music");
    }

    /// <summary>
    /// Sets each switch from the stored value before showing the panel; a value other than On or
    /// Off leaves the sprite as it was.
    /// </summary>
    public virtual void Settings()
    {
        if (PlayerPrefs.GetString("Music") == "On")
            MusicSwitch.GetComponent<Image>().sprite = OnImage;
        else if (PlayerPrefs.GetString("Music") == "Off")
            MusicSwitch.GetComponent<Image>().sprite = OffImage;
        if (PlayerPrefs.GetString("Sounds") == "On")
            SoundsSwitch.GetComponent<Image>().sprite = OnImage;
        else if (PlayerPrefs.GetString("Sounds") == "Off")
            SoundsSwitch.GetComponent<Image>().sprite = OffImage;
        SettingsButton.SetActive(true);
    }

    public virtual void SettingsOff()
    {
        SettingsButton.SetActive(false);
    }

    /// <summary>
    /// Toggles between On and Off, and any other stored value is left unchanged.
    /// </summary>
    public virtual void Music()
    {
        if (PlayerPrefs.GetString("Music") == "On")
        {
            PlayerPrefs.SetString("Music", "Off");
            MusicSwitch.GetComponent<Image>().sprite = OffImage;
        }
        else if (PlayerPrefs.GetString("Music") == "Off")
        {
            PlayerPrefs.SetString("Music", "On");
            MusicSwitch.GetComponent<Image>().sprite = OnImage;
        }
    }

    /// <summary>
    /// Unlike Music, any stored value other than On turns Sounds on.
    /// </summary>
    public virtual void Sounds()
    {
        if (PlayerPrefs.GetString("Sounds") == "On")
        {
            PlayerPrefs.SetString("Sounds", "Off");
            SoundsSwitch.GetComponent<Image>().sprite = OffImage;
        }
        else
        {
            PlayerPrefs.SetString("Sounds", "On");
            SoundsSwitch.GetComponent<Image>().sprite = OnImage;
        }
    }

    public virtual void FreeCoins()
    {
        FreeCoinsButton.SetActive(true);
    }

    public virtual void FreeCoinsClose()
    {
        FreeCoinsButton.SetActive(false);
    }

    /// <summary>
    /// Needs the selected UI object tagged UIbutton, ChoiceMade still 0 and this component's once
    /// flag unset; it then sets both locks and starts the race animation.
    /// </summary>
    public virtual void ClickCarRace()
    {
        Debug.Log("pressed");
        if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.tag == "UIbutton")
        {
            Debug.Log("pass UI");
            if (ChoiceMade == 0 && once == 0)
            {
                Debug.Log("If Statment");
                once = 1;
                StartCarSound.SetActive(true);
                ChoiceMade = 1;
                Car.GetComponent<Animator>().Play("ToRace");
                StartCoroutine_Auto(LoadThatLevel());
            }
        }
    }

    public virtual IEnumerator LoadThatLevel()
    {
        yield return new WaitForSeconds(2);
        // Loads the race scene asynchronously once the two-second animation wait is over.
        Application.LoadLevelAsync("Race");
    }

    /// <summary>
    /// Uses the same guard and locks as ClickCarRace, with the car-shop animation and scene.
    /// </summary>
    public virtual void ClickCarShop()
    {
        if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.tag == "UIbutton" && ChoiceMade == 0 && once == 0)
        {
            once = 1;
            StartCarSound.SetActive(true);
            ChoiceMade = 1;
            Car.GetComponent<Animator>().Play("ToCarShop");
            StartCoroutine_Auto(LoadThatLevelCar());
        }
    }

    public virtual IEnumerator LoadThatLevelCar()
    {
        yield return new WaitForSeconds(2);
        Application.LoadLevel("CarShop");
    }

    /// <summary>
    /// Resets the static Globals race state before leaving, just as the race scene's exits do.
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

    public virtual void Main()
    {
    }
}
