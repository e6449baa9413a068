using UnityEngine;

public class loadmenuscene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Moves straight on to Menu, so this scene is only an entry step.
		Application.LoadLevel("Menu");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
