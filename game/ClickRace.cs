/*
 * Handles a click on the race object in the menu. When no menu choice has been made yet, it plays
 * a sound and the car's ToRace animation, then loads Race after two seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System;

[Serializable]
public class ClickRace : MonoBehaviour
{
    public GameObject Car;
    public int once;
    public virtual void OnMouseDown()
    {
        if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.tag == "UIbutton" && MenuManager.ChoiceMade == 0 && once == 0)
        {
            once = 1;
            GetComponent<AudioSource>().Play();
            // Setting the shared ChoiceMade lock blocks every other menu handler.
            MenuManager.ChoiceMade = 1;
            Car.GetComponent<Animator>().Play("ToRace");
            StartCoroutine_Auto(LoadThatLevel());
        }
    }

    public virtual IEnumerator LoadThatLevel()
    {
        yield return new WaitForSeconds(2);
        Application.LoadLevel("Race");
    }

    public virtual void Main()
    {
    }
}
