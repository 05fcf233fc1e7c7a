/*
 * Handles a click on the car-shop object in the menu. When no menu choice has been made yet, it
 * plays a sound and the car's ToCarShop animation, then loads CarShop two seconds later.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System;

[Serializable]
public class ClickCarShop : MonoBehaviour
{
    public GameObject Car;
    public int once;
    public virtual void OnMouseDown()
    {
        // ChoiceMade is shared with the other menu handlers, so the first choice locks out the
        // rest.
        if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.tag == "UIbutton" && MenuManager.ChoiceMade == 0 && once == 0)
        {
            once = 1;
            GetComponent<AudioSource>().Play();
            MenuManager.ChoiceMade = 1;
            Car.GetComponent<Animator>().Play("ToCarShop");
            StartCoroutine_Auto(LoadThatLevel());
        }
    }

    public virtual IEnumerator LoadThatLevel()
    {
        yield return new WaitForSeconds(2);
        Application.LoadLevel("CarShop");
    }

    public virtual void Main()
    {
    }
}
