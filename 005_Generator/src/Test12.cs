using UnityEngine;


public class Test12 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// The axis must be defined in the Input Manager, or GetAxis throws.
		Debug.Log(Input.GetAxis("Joy Axis 1"));
	}
}
