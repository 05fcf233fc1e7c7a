/*
 * Checks award conditions every frame during a run and unlocks at most one award per scene load.
 * Each check needs the award's saved flag to be 0, its threshold met and AlreadyDone still 0. A
 * hit saves the flag, reports the achievement through GoogleGPGS when the user is logged in, and
 * shows that award's sprite on Award1. After a crash or water landing with an award unlocked,
 * PlaySound reveals AwardSound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class InGameAwards : MonoBehaviour
{
	
	public GameObject Award1;
	
	public Sprite AwardImage1;
	public Sprite AwardImage2;
	public Sprite AwardImage3;
	public Sprite AwardImage4;
	public Sprite AwardImage5;
	public Sprite AwardImage6;
	public Sprite AwardImage7;
	public Sprite AwardImage8;
	
	/// <summary>
	/// Set to 1 by the first unlock, which blocks every later check until Start resets it on the
	/// next scene load.
	/// </summary>
	public int AlreadyDone;
	
	public GameObject AwardSound;
	
	// Use this for initialization
	void Start () {
	
	AlreadyDone = 0;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	bool connected = true;
	
	// Checks run in order and the first hit blocks the rest; with car 13 and Award1 not yet saved,
	// reaching 100 coins grants Award1 and rules out Award8 for that run.
	if (PlayerPrefs.GetInt ("Award1") == 0 && Globals.LevelCoins >= 100 && AlreadyDone == 0){
		
		
		AlreadyDone = 1;
		PlayerPrefs.SetInt ("Award1", 1);
			
			if (GoogleGPGS.Instance().IsUserLoggedIn() == connected){
			GoogleGPGS.Instance().UnlockAchievement("ACHIEVEMENT_ID_1");
			}
			
		Award1.GetComponent<Image>().sprite = AwardImage1;	
	
	}

if (PlayerPrefs.GetInt ("Award2") == 0 && Globals.EndTime >= 100 && AlreadyDone == 0){
		
		
		AlreadyDone = 1;
		PlayerPrefs.SetInt ("Award2", 1);

		if (GoogleGPGS.Instance().IsUserLoggedIn() == connected){
			GoogleGPGS.Instance().UnlockAchievement("ACHIEVEMENT_ID_2");
			}		

		Award1.GetComponent<Image>().sprite = AwardImage2;	
	
	}
	
// Unlike the other checks, this one reads the saved Coins total rather than the current run's
// count.
if (PlayerPrefs.GetInt ("Award3") == 0 && PlayerPrefs.GetInt ("Coins") >= 2000 && AlreadyDone == 0){
		
		
		AlreadyDone = 1;
		PlayerPrefs.SetInt ("Award3", 1);
		
		if (GoogleGPGS.Instance().IsUserLoggedIn() == connected){
			GoogleGPGS.Instance().UnlockAchievement("ACHIEVEMENT_ID_3");
			}
			
		
		Award1.GetComponent<Image>().sprite = AwardImage3;	
	
	}
	
if (PlayerPrefs.GetInt ("Award4") == 0 && Globals.EndTime >= 300 && AlreadyDone == 0){
		
		AlreadyDone = 1;
		PlayerPrefs.SetInt ("Award4", 1);
		
		if (GoogleGPGS.Instance().IsUserLoggedIn() == connected){
		GoogleGPGS.Instance().UnlockAchievement("ACHIEVEMENT_ID_4");
		}
		
		Award1.GetComponent<Image>().sprite = AwardImage4;	
	
	}

// Award5 to Award8 also require a specific saved CarSelected value.
if (PlayerPrefs.GetInt ("Award5") == 0 && Globals.EndTime >= 130 && PlayerPrefs.GetInt ("CarSelected") == 6 && AlreadyDone == 0){
		
		
		AlreadyDone = 1;
		PlayerPrefs.SetInt ("Award5", 1);
		
		if (GoogleGPGS.Instance().IsUserLoggedIn() == connected){
			GoogleGPGS.Instance().UnlockAchievement("ACHIEVEMENT_ID_5");
			}
		
		Award1.GetComponent<Image>().sprite = AwardImage5;	
	
	}
	
if (PlayerPrefs.GetInt ("Award6") == 0 && Globals.LevelCoins >= 300 
&& PlayerPrefs.GetInt ("CarSelected") == 9 && AlreadyDone == 0){
		
		
		AlreadyDone = 1;
		PlayerPrefs.SetInt ("Award6", 1);
		
		if (GoogleGPGS.Instance().IsUserLoggedIn() == connected){
			GoogleGPGS.Instance().UnlockAchievement("ACHIEVEMENT_ID_6");
			}
		
		Award1.GetComponent<Image>().sprite = AwardImage6;	
	
	}
	
if (PlayerPrefs.GetInt ("Award7") == 0 && Globals.LevelCoins >= 400 
&& PlayerPrefs.GetInt ("CarSelected") == 12 && AlreadyDone == 0){
		
		
		AlreadyDone = 1;
		PlayerPrefs.SetInt ("Award7", 1);
		
		if (GoogleGPGS.Instance().IsUserLoggedIn() == connected){
			GoogleGPGS.Instance().UnlockAchievement("ACHIEVEMENT_ID_7");
			}
			
		Award1.GetComponent<Image>().sprite = AwardImage7;	
	
	}
	
	if (PlayerPrefs.GetInt ("Award8") == 0 && Globals.LevelCoins >= 800 
	&& PlayerPrefs.GetInt ("CarSelected") == 13 && AlreadyDone == 0){
		
		
		AlreadyDone = 1;
		PlayerPrefs.SetInt ("Award8", 1);
		
		if (GoogleGPGS.Instance().IsUserLoggedIn() == connected){
			GoogleGPGS.Instance().UnlockAchievement("ACHIEVEMENT_ID_8");
			}
			
		Award1.GetComponent<Image>().sprite = AwardImage8;	
	
	}
	
	
	
	
	// && binds tighter than ||, so this means AlreadyDone == 1 and either Crashed or Water is 1;
	// every frame in which it holds starts another PlaySound.
	if (Globals.Crashed == 1 && AlreadyDone == 1 || Globals.Water == 1 && AlreadyDone == 1){
		
		StartCoroutine(PlaySound());
		
	}
	
	}
	
	IEnumerator PlaySound() {
	
	// Each started coroutine waits 3.2 seconds and then activates AwardSound; activating an object
	// that is already active changes nothing.
	yield return new WaitForSeconds(3.2f);
	
	AwardSound.SetActive(true);
		
	}
}
