/*
 * Keeps a single menu music object alive across non-race scenes, sets its volume from the Music
 * setting and destroys it once the Race scene is loaded.
 */
using UnityEngine;
using System;

[Serializable]
public class MusicLooper : MonoBehaviour
{
    public virtual void Awake()
    {
        // A newly loaded copy destroys itself when another music object already exists.
        if (GameObject.FindGameObjectsWithTag("Music").Length > 1)
            Destroy(gameObject);
        if (Application.loadedLevelName != "Race")
            DontDestroyOnLoad(transform.gameObject);
    }

    public virtual void Update()
    {
        if (PlayerPrefs.GetString("Music") == "Off")
            GetComponent<AudioSource>().volume = 0;
        if (PlayerPrefs.GetString("Music") == "On")
            GetComponent<AudioSource>().volume = 0.6f;
        if (Application.loadedLevelName == "Race")
            Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
