using UnityEngine;

[System.Serializable]
public class MoveVEHICLES : MonoBehaviour {

	public int speed = 3;
	
	// Update is called once per frame
	void Update () {
			
			// Traffic stops once the player crashes, but not after falling into water.
			if (Globals.Crashed == 0){
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
	}
}
