using UnityEngine;

[System.Serializable]
public class CrashedMaterial : MonoBehaviour {

	public Material Crashed;
	
	// Update is called once per frame
	void Update () {
	
			// Sets the material again on every frame after the crash; setting .material creates a
			// separate material for this renderer.
			if (Globals.Crashed == 1){
				gameObject.GetComponent<Renderer>().material = Crashed;		
			}

	}
}
