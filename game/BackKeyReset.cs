/*
 * On the Escape key, which is the Android back button in Unity, resets the shared run state in
 * Globals and reloads the current scene.
 */
using UnityEngine;

[System.Serializable]
public class BackKeyReset : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
	
	    		if (Input.GetKeyDown (KeyCode.Escape)){
            
            Globals.OnFloor = 1;
            
            Globals.Lane = 3;
            
            Globals.Crashed = 0;
            
            Globals.Water = 0;
            
            Globals.LevelCoins = 0;

            Application.LoadLevel(Application.loadedLevel);

        }
	}
}
