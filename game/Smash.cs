/*
 * Reacts once to a Smash or Water trigger: it spawns a random explosion or a splash and sets the
 * matching Globals flag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Smash : MonoBehaviour {

	public GameObject Car;
	public GameObject u;
	public GameObject SmashWater;
	
	public GameObject[] Explodes;
	public int numbers;
	/// <summary>
	/// The first handled hit sets this to 1, so later triggers are ignored.
	/// </summary>
	public int wateronce;
	
	IEnumerator OnTriggerEnter(Collider thing){
		
		if (thing.tag == "Smash" && wateronce == 0){
		wateronce = 1;
		
		// Integer Random.Range excludes 6, so Explodes needs at least six entries.
		numbers = Random.Range (0, 6);
		GameObject Crash = Instantiate(Explodes[numbers]) as GameObject;
		Crash.transform.position = new Vector3( Car.transform.position.x, Crash.transform.position.y, Car.transform.position.z );
		Globals.Crashed = 1;	
		
		}
		
		
		// NEW WATER STUFF
		
		if (thing.tag == "Water" && wateronce == 0){
		wateronce = 1;
		
		Instantiate(SmashWater, Car.transform.position, Quaternion.identity);
			
		Globals.Water = 1;	
			
		yield return new WaitForSeconds (0.2f);
			
		Destroy (Car);
			
			
		}
		
	}
}
