/*
 * Each frame sets the attached AudioSource volume from the saved Music preference; other values
 * change nothing.
 */
using UnityEngine;

[System.Serializable]
public class MusicOff : MonoBehaviour
{
    public void Update()
    {
        if (PlayerPrefs.GetString("Music") == "Off")
            GetComponent<AudioSource>().volume = 0;
        if (PlayerPrefs.GetString("Music") == "On")
            GetComponent<AudioSource>().volume = 0.237f;
    }
}
