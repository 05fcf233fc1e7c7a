using UnityEngine;

/// <summary>
/// Moves the boat sideways each frame and does not stop after a crash.
/// </summary>
[System.Serializable]
public class MoveBoat : MonoBehaviour {

	public int speed = 3;
	
	// Update is called once per frame
	void Update () {
	
		// Speed is in units per second because it is scaled by deltaTime.
		transform.Translate(Vector3.right * speed * Time.deltaTime);
	
	}
}
