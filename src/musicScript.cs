using UnityEngine;

public class musicScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps the whole GameObject across scene loads; loading a scene that holds another copy
		// gives duplicates.
		DontDestroyOnLoad (this);
	}
	
}
