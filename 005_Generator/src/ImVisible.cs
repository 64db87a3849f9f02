using UnityEngine;

public class ImVisible : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Logs every frame while any camera renders this, including the editor scene view.
		if (renderer.isVisible)
			Debug.Log("I'm Visible!");
	}
}
