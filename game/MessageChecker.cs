/*
 * Clears a status text two seconds after it first shows one of four known coin or video messages;
 * any other text is left alone.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

[Serializable]
public class MessageChecker : MonoBehaviour
{
    public Text Self;
    public virtual void Update()
    {
        if (Self.text == "150 Coins Added" || Self.text == "Video Failed - retry" || Self.text == "Video Skipped - retry" || Self.text == "1000 Coins Added")
            StartCoroutine_Auto(Clear());
    }

    public virtual IEnumerator Clear()
    {
        yield return new WaitForSeconds(2);
        Self.text = string.Empty;
    }

    public virtual void Main()
    {
    }
}
