/*
 * Check that racing line information resamples a line's nodes at whole-unit distances and indexes
 * the resampled points in a KD tree.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RacingLineTests
{
	static RacingLineNode Node(float distance, float x, float z)
	{
		return new RacingLineNode { distance = distance, position = new Vector3(x, 0, z) };
	}

	/// <summary>
	/// Visits the tree depth-first, checks that each pivot matches the node its index names, and
	/// collects the indices.
	/// </summary>
	static void Walk(KDTree tree, List<int> seen, RacingLineInformation info)
	{
		if (tree == null) return;
		Assert.Equal(info.nodes[tree.pivotIndex].position, tree.pivot);
		seen.Add(tree.pivotIndex);
		Walk(tree.lr[0], seen, info);
		Walk(tree.lr[1], seen, info);
	}

	[Fact]
	public void NodesEveryUnitAlongTheLineAndATreeOfTheirPoints()
	{
		Engine.Reset();
		RacingLine line = new GameObject("Lane").AddComponent<RacingLine>();
		line.nodes = new List<RacingLineNode> { Node(0, 0, 0), Node(2, 0, 2), Node(4, 2, 2) };

		RacingLineInformation info = new RacingLineInformation(line);

		Assert.Same(line, info.racingLine);
		Assert.Equal(0.25f, info.step);
		// Nodes at distances 0, 2 and 4 are resampled to points at 0, 1, 2 and 3 units, and the
		// point at 3 lies halfway along the (0,0,2) to (2,0,2) leg.
		Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 0, 2), new Vector3(1, 0, 2) },
			info.nodes.ConvertAll(n => n.position).ToArray());
		List<int> seen = new List<int>();
		Walk(info.nodeTree, seen, info);
		seen.Sort();
		// Sorted indices 0 to 3 mean that every resampled node appears in the tree exactly once.
		Assert.Equal(new[] { 0, 1, 2, 3 }, seen.ToArray());
	}

	[Fact]
	public void ALineWithNoNodesLeavesThemEmpty()
	{
		Engine.Reset();
		RacingLineInformation info = new RacingLineInformation(new GameObject("Lane").AddComponent<RacingLine>(), 2f);
		Assert.Null(info.nodes);
		Assert.Null(info.nodeTree);
	}
}
