using UnityEngine;

[System.Serializable]
public class AddCrashForceWater : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Lifts the wreck and pushes it slightly back, for a splash into water.
		GetComponent<Rigidbody>().AddForce(transform.up * 600);
		GetComponent<Rigidbody>().AddForce(transform.forward * -100);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
