using UnityEngine;

[System.Serializable]
public class SoundFXOff : UnityEngine.MonoBehaviour
{
    public SoundFXOff()
    {
    }

    /// <summary>
    /// Any value other than "On" or "Off" leaves the current volume unchanged.
    /// </summary>
    public void Update()
    {
        if (PlayerPrefs.GetString("Sounds") == "Off")
            ((UnityEngine.Component) this).GetComponent<AudioSource>().volume = (float) 0;
        if (PlayerPrefs.GetString("Sounds") == "On")
            ((UnityEngine.Component) this).GetComponent<AudioSource>().volume = (float) 1;
    }
}
