using UnityEngine;

[System.Serializable]
public class MusicOff : UnityEngine.MonoBehaviour
{
    public MusicOff()
    {
    }

    public void Update()
    {
        // Re-read every frame so a change to the music setting takes effect immediately; other
        // values leave volume untouched.
        if (PlayerPrefs.GetString("Music") == "Off")
            ((UnityEngine.Component) this).GetComponent<AudioSource>().volume = (float) 0;
        if (PlayerPrefs.GetString("Music") == "On")
            ((UnityEngine.Component) this).GetComponent<AudioSource>().volume = (float) 0.237;
    }
}
