// Stand-in for the Unity community's KDTree (a small 3-d k-d tree): MakeFromPoints builds the tree over the points,
// each node splitting on x, y, z in turn at the median point, and keeping that point and its index in the array.
using System.Collections.Generic;
using UnityEngine;

public class KDTree
{
	public KDTree[] lr = new KDTree[2];
	public Vector3 pivot;
	public int pivotIndex;

	public static KDTree MakeFromPoints(params Vector3[] points)
	{
		int[] indices = new int[points.Length];
		for (int i = 0; i < indices.Length; i++)
			indices[i] = i;
		return MakeFromPointsInner(0, 0, points.Length - 1, points, indices);
	}

	static KDTree MakeFromPointsInner(int depth, int stIndex, int enIndex, Vector3[] points, int[] indices)
	{
		KDTree root = new KDTree();
		int axis = depth % 3;
		System.Array.Sort(indices, stIndex, enIndex - stIndex + 1, Comparer<int>.Create((a, b) => points[a][axis].CompareTo(points[b][axis])));
		int splitPoint = (stIndex + enIndex) / 2;
		root.pivotIndex = indices[splitPoint];
		root.pivot = points[root.pivotIndex];
		if (splitPoint - 1 >= stIndex)
			root.lr[0] = MakeFromPointsInner(depth + 1, stIndex, splitPoint - 1, points, indices);
		if (splitPoint + 1 <= enIndex)
			root.lr[1] = MakeFromPointsInner(depth + 1, splitPoint + 1, enIndex, points, indices);
		return root;
	}
}
