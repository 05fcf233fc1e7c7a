/*
 * When a KillWall-tagged collider enters this trigger, destroys this object's parent.
 */
using UnityEngine;

[System.Serializable]
public class KillSection : MonoBehaviour {
	
	void OnTriggerEnter(Collider thing) {
		
		if (thing.tag == "KillWall"){
			
			Destroy (transform.parent.gameObject);
			
		}
	}
	
}
