/*
 * Shows the eight awards on a menu screen, with a description for each. Start reads the saved
 * AwardN flags from PlayerPrefs and swaps in the earned sprite for every flag equal to 1. Each
 * AwardClickN button handler writes an earned or unearned description into AwardHow and zeroes
 * CanOut. Update then counts frames in CanOut to clear that text later. The remaining handlers
 * reset the saved awards, toggle the free-coins panel, and reset run state in Globals before
 * loading another scene.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AwardsManager : MonoBehaviour
{
	
	public GameObject Award1;
	public GameObject Award2;
	public GameObject Award3;
	public GameObject Award4;
	public GameObject Award5;
	public GameObject Award6;
	public GameObject Award7;
	public GameObject Award8;
	
	public Sprite AwardImage1;
	public Sprite AwardImage2;
	public Sprite AwardImage3;
	public Sprite AwardImage4;
	public Sprite AwardImage5;
	public Sprite AwardImage6;
	public Sprite AwardImage7;
	public Sprite AwardImage8;
	
	public Text AwardHow;
	
	/// <summary>
	/// Frames since the last award click; Update clears AwardHow once this reaches 180.
	/// </summary>
	public int CanOut;
	
	public GameObject FreeCoinsButton;
	
	// Use this for initialization
	void Start () {
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so an award that was never saved keeps
		// the sprite set in the scene.
		if (PlayerPrefs.GetInt ("Award1") == 1){
		
		Award1.GetComponent<Image>().sprite = AwardImage1;
			
		}
		
		if (PlayerPrefs.GetInt ("Award2") == 1){
		
		Award2.GetComponent<Image>().sprite = AwardImage2;
			
		}
		
		if (PlayerPrefs.GetInt ("Award3") == 1){
		
		Award3.GetComponent<Image>().sprite = AwardImage3;
			
		}
	
		if (PlayerPrefs.GetInt ("Award4") == 1){
		
		Award4.GetComponent<Image>().sprite = AwardImage4;
			
		}
		
		if (PlayerPrefs.GetInt ("Award5") == 1){
		
		Award5.GetComponent<Image>().sprite = AwardImage5;
			
		}

		if (PlayerPrefs.GetInt ("Award6") == 1){
		
		Award6.GetComponent<Image>().sprite = AwardImage6;
			
		}

		if (PlayerPrefs.GetInt ("Award7") == 1){
		
		Award7.GetComponent<Image>().sprite = AwardImage7;
			
		}
		
		if (PlayerPrefs.GetInt ("Award8") == 1){
		
		Award8.GetComponent<Image>().sprite = AwardImage8;
			
		}

	}
	
public void AwardClick1(){

	// Restarting the count gives this text a fresh 180 frames before Update blanks it, about three
	// seconds at 60 frames per second.
	CanOut = 0;
	
	if (PlayerPrefs.GetInt ("Award1") == 1){
		
		AwardHow.text = "Earned 100 coins in one run";				
	}else{		
		AwardHow.text = "Get 100 Coins in one run";	
	}

}

	public void AwardClick2(){

	CanOut = 0;
	
	if (PlayerPrefs.GetInt ("Award2") == 1){
		
		AwardHow.text = "Lasted for 1 minute in a run";				
	}else{		
		AwardHow.text = "Last 1 minute in a run";	
	}

}

	public void AwardClick3(){
	
	CanOut = 0;
	
	if (PlayerPrefs.GetInt ("Award3") == 1){
		
		AwardHow.text = "You banked over 2000 coins";				
	}else{		
		AwardHow.text = "Bank over 2000 coins in total";	
	}

}

	public void AwardClick4(){
	
	CanOut = 0;
	
	if (PlayerPrefs.GetInt ("Award4") == 1){
		
		AwardHow.text = "Lasted for 3 minutes in a run";				
	}else{		
		AwardHow.text = "Last for 3 minutes in a run";	
	}

}

	public void AwardClick5(){

	CanOut = 0;
	
	if (PlayerPrefs.GetInt ("Award5") == 1){
		
		AwardHow.text = "Lasted 1.5 minutes in the limo";				
	}else{		
		AwardHow.text = "Last 1.5 minutes in the Limo";	
	}

}

	public void AwardClick6(){

	CanOut = 0;
	
	if (PlayerPrefs.GetInt ("Award6") == 1){
		
		AwardHow.text = "Earned 300 coins with the Classic car";				
	}else{		
		AwardHow.text = "Get 300 coins with the Classic car";	
	}

}
	
	public void AwardClick7(){
	
	CanOut = 0;
	
	if (PlayerPrefs.GetInt ("Award7") == 1){
		
		AwardHow.text = "Earned 400 coins with the SWAT car";				
	}else{		
		AwardHow.text = "Get 400 coins with the SWAT car";	
	}

}
public void AwardClick8(){
	
	CanOut = 0;
	
	if (PlayerPrefs.GetInt ("Award8") == 1){
		
		AwardHow.text = "Earned 800 coins with the Forklift";				
	}else{		
		AwardHow.text = "Get 800 coins with the Forklift";	
	}

}

	// Update is called once per frame
	void Update () {
				
				// Runs every frame, even when no text is shown; 180 is a frame count, so the
				// display time depends on the frame rate.
				CanOut++;
				
				if (CanOut >= 180){
					
					AwardHow.text = string.Empty;
				}
			
	}
	
	
	
	
	/// <summary>
	/// Only the saved flags are reset; sprites already swapped in by Start stay until Start runs
	/// again.
	/// </summary>
	public void ClearPref(){
			
			PlayerPrefs.SetInt ("Award1", 0);
	
			PlayerPrefs.SetInt ("Award2", 0);
	
			PlayerPrefs.SetInt ("Award3", 0);

			PlayerPrefs.SetInt ("Award4", 0);

			PlayerPrefs.SetInt ("Award5", 0);

			PlayerPrefs.SetInt ("Award6", 0);

			PlayerPrefs.SetInt ("Award7", 0);

			PlayerPrefs.SetInt ("Award8", 0);
			
		}
		
		public void FreeCoins(){
		
			FreeCoinsButton.SetActive (true);
			
		}
			
		public void FreeCoinsClose(){
		
			FreeCoinsButton.SetActive (false);
			
		}
		
			public void BackToMainMenu(){
		
			// These static Globals values outlive the scene load, so the run state is reset before
			// leaving; BackToRace and BackKeyReset repeat the same five assignments.
			Globals.OnFloor = 1;
			
			Globals.Lane = 3;
			
			Globals.Crashed = 0;
			
			Globals.Water = 0;
			
			Globals.LevelCoins = 0;
			
			Application.LoadLevel("MainMenu");
		}
		
		public void BackToRace(){
		
			Globals.OnFloor = 1;
			
			Globals.Lane = 3;
			
			Globals.Crashed = 0;
			
			Globals.Water = 0;
			
			Globals.LevelCoins = 0;
			
			Application.LoadLevel("Race");
		}
			
}
