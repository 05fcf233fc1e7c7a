/*
 * Each frame sets the attached AudioSource to mute or full volume from the Sounds preference.
 */
using UnityEngine;

[System.Serializable]
public class SoundFXOff : MonoBehaviour
{
    public void Update()
    {
        if (PlayerPrefs.GetString("Sounds") == "Off")
            GetComponent<AudioSource>().volume = 0;
        if (PlayerPrefs.GetString("Sounds") == "On")
            GetComponent<AudioSource>().volume = 1;
    }
}
