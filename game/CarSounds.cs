/*
 * Each frame sets the attached AudioSource volume from the saved Sounds preference; other values
 * change nothing.
 */
using UnityEngine;

[System.Serializable]
public class CarSounds : MonoBehaviour
{
    public void Update()
    {
        if (PlayerPrefs.GetString("Sounds") == "Off")
            GetComponent<AudioSource>().volume = 0;
        if (PlayerPrefs.GetString("Sounds") == "On")
            GetComponent<AudioSource>().volume = 0.314f;
    }
}
