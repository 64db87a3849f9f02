using System.Collections;
using UnityEngine;

/// <summary>
/// A mesh that dents where it is hit: vertices within radius of a hit point move along the hit
/// direction by the power, less the farther they are. The dent grows over animationTime unless
/// bypassAnimation is set; damageRunning is true until it is done.
/// </summary>
public class DamageTarget : MonoBehaviour
{
	public Vector3[] position;
	public Vector3 direction;
	public Vector3 normal;
	public float power;
	public Vector3 velocity;
	public bool reverse;
	public bool bypassAnimation;

	public float radius = 1f;
	public float animationTime = 0.25f;
	public bool damageRunning;

	Mesh mesh;

	public static void PrepareAll()
	{
		foreach (DamageTarget target in FindObjectsOfType(typeof(DamageTarget)))
			target.Prepare();
	}

	public void Prepare()
	{
		mesh = GetComponent<MeshFilter>().mesh;
	}

	public void CoroutineDeformMesh()
	{
		damageRunning = true;
		StartCoroutine(DeformMesh());
	}

	IEnumerator DeformMesh()
	{
		Vector3[] start = mesh.vertices;
		Vector3[] end = (Vector3[])start.Clone();
		Vector3 push = transform.InverseTransformDirection(direction.normalized) * (reverse ? -power : power);
		foreach (Vector3 hit in position)
		{
			Vector3 localHit = transform.InverseTransformPoint(hit);
			for (int i = 0; i < start.Length; i++)
			{
				float distance = Vector3.Distance(start[i], localHit);
				if (distance < radius)
					end[i] += push * (1f - distance / radius);
			}
		}
		float time = bypassAnimation ? animationTime : 0f;
		while (true)
		{
			float k = Mathf.Clamp01(time / animationTime);
			Vector3[] vertices = new Vector3[start.Length];
			for (int i = 0; i < start.Length; i++)
				vertices[i] = Vector3.Lerp(start[i], end[i], k);
			mesh.vertices = vertices;
			if (k >= 1f)
				break;
			yield return null;
			time += Time.deltaTime;
		}
		damageRunning = false;
	}
}
