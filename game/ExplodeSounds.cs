using UnityEngine;

[System.Serializable]
public class ExplodeSounds : UnityEngine.MonoBehaviour
{
    public ExplodeSounds()
    {
    }

    public void Awake()
    {
        // Checked once on Awake; a setting changed later does not start or stop this sound.
        if (PlayerPrefs.GetString("Sounds") == "On")
            ((UnityEngine.Component) this).GetComponent<AudioSource>().Play();
    }
}
