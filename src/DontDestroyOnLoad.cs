using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this GameObject alive across scene loads from Start onward.
		DontDestroyOnLoad (this);
	}
	

}
