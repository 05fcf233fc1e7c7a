/*
 * Plays the attached sound when Globals.OnFloor is 1, at most once every two seconds.
 */
using UnityEngine;

[System.Serializable]
public class PlayJUmpSound : MonoBehaviour
{
    public int once;
    public PlayJUmpSound() => once = 1;
    /// <summary>
    /// Starts with playback locked, so nothing plays in the first two seconds.
    /// </summary>
    public void Start() => StartCoroutine_Auto(Out());

    public void Update()
    {
        if (Globals.OnFloor == 1 && once == 0)
        {
            once = 1;
            GetComponent<AudioSource>().Play();
            StartCoroutine_Auto(Out());
        }
    }

    public System.Collections.IEnumerator Out()
    {
        yield return new WaitForSeconds(2);
        once = 0;
    }
}
