/*
 * Spins a coin. When the Car-tagged object touches it, adds a per-car amount to
 * Globals.LevelCoins, plays a sound if sounds are enabled, and removes the coin.
 */
using UnityEngine;

[System.Serializable]
public class SpinCoin : MonoBehaviour {

public int speed = 10;

public AudioClip Collection;

	// Update is called once per frame
	void Update () {
	
	// Turns a fixed speed in degrees per frame around local z, without scaling by Time.deltaTime.
	transform.Rotate(Vector3.forward * speed);
	
	}
	
	void OnTriggerEnter(Collider thing) {
		
		// Any other tag is ignored and the coin stays in place.
		if (thing.tag == "Car") {
			
			// ADD ONTO MONEY BAG
			
			if (PlayerPrefs.GetInt ("CarSelected") == 1){ // 1
			
			// Coins per pickup by saved CarSelected: 1 for cars 1-2, 2 for 3-6, 3 for 7-8, 4 for
			// 9-11, 5 for 12-13; any other value adds nothing.
			Globals.LevelCoins = Globals.LevelCoins + 1;
			}
			
			if (PlayerPrefs.GetInt ("CarSelected") == 2){ // 2
			
			Globals.LevelCoins = Globals.LevelCoins + 1;
			}
			
			if (PlayerPrefs.GetInt ("CarSelected") == 3){ // 3
			
			Globals.LevelCoins = Globals.LevelCoins + 2;
			}
			
			if (PlayerPrefs.GetInt ("CarSelected") == 4){ // 4
			
			Globals.LevelCoins = Globals.LevelCoins + 2;
			}
			
			if (PlayerPrefs.GetInt ("CarSelected") == 5){ // 5
			
			Globals.LevelCoins = Globals.LevelCoins + 2;
			}
			
			if (PlayerPrefs.GetInt ("CarSelected") == 6){ // 6
			
			Globals.LevelCoins = Globals.LevelCoins + 2;
			}
			
			if (PlayerPrefs.GetInt ("CarSelected") == 7){ // 7
			
			Globals.LevelCoins = Globals.LevelCoins + 3;
			}
			
			if (PlayerPrefs.GetInt ("CarSelected") == 8){ // 8
			
			Globals.LevelCoins = Globals.LevelCoins + 3;
			}
			
			if (PlayerPrefs.GetInt ("CarSelected") == 9){ // 9
			
			Globals.LevelCoins = Globals.LevelCoins + 4;
			}
			
			if (PlayerPrefs.GetInt ("CarSelected") == 10){ // 10
			
			Globals.LevelCoins = Globals.LevelCoins + 4;
			}
			
			if (PlayerPrefs.GetInt ("CarSelected") == 11){ // 11
			
			Globals.LevelCoins = Globals.LevelCoins + 4;
			}
			
			if (PlayerPrefs.GetInt ("CarSelected") == 12){ // 12
			
			Globals.LevelCoins = Globals.LevelCoins + 5;
			}
			
			if (PlayerPrefs.GetInt ("CarSelected") == 13){ // 13
			
			Globals.LevelCoins = Globals.LevelCoins + 5;
			}

			// END MONEY BAG

			if (PlayerPrefs.GetString ("Sounds") == "On"){

			 // PlayClipAtPoint plays through a temporary source, so the sound continues after the
			 // coin is destroyed below.
			 AudioSource.PlayClipAtPoint(Collection, transform.position);

			}

			Destroy (gameObject);
		}
		
	}
	
}
