/*
 * Plays the attached AudioSource on Awake, only if the Sounds preference is On.
 */
using UnityEngine;

[System.Serializable]
public class ExplodeSounds : MonoBehaviour
{
    public void Awake()
    {
        if (PlayerPrefs.GetString("Sounds") == "On")
            GetComponent<AudioSource>().Play();
    }
}
