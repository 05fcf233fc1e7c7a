/*
 * Destroys any object tagged Smash that enters this object's trigger collider.
 */
using UnityEngine;

[System.Serializable]
public class CrossRoadKiller : MonoBehaviour {
	
	void OnTriggerEnter(Collider thing) {
		
		if (thing.tag == "Smash"){
			
		Destroy (thing.gameObject);
		
		}
	}
	
}
