using UnityEngine;

[System.Serializable]
public class AddCrashForce : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Applies a single forward push when the crash object appears.
		GetComponent<Rigidbody>().AddForce(transform.forward * 600);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
