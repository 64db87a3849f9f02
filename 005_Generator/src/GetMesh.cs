using UnityEngine;

/// <summary>
/// Logs each vertex of every listed mesh as `new Vector3(...)` source text, once at start.
/// </summary>
public class GetMesh : MonoBehaviour {
	
	public Mesh[] mesh;
	// Use this for initialization
	void Start () { 
		
		foreach (Mesh m in mesh)
		{
			foreach(Vector3 v in m.vertices)
			{
				Debug.Log("new Vector3(" + v.x + "f , " + v.y + "f , " + v.z + "f)");
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
