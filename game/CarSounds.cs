using UnityEngine;

[System.Serializable]
public class CarSounds : UnityEngine.MonoBehaviour
{
    public CarSounds()
    {
    }

    public void Update()
    {
        // Any value other than "On" or "Off", including an unset key, leaves the volume as it was.
        if (PlayerPrefs.GetString("Sounds") == "Off")
            ((UnityEngine.Component) this).GetComponent<AudioSource>().volume = (float) 0;
        if (PlayerPrefs.GetString("Sounds") == "On")
            ((UnityEngine.Component) this).GetComponent<AudioSource>().volume = (float) 0.314;
    }
}
