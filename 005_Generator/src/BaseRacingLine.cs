using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A lane's racing line: nodes along the track, each at its distance from the start. The game
/// tells the line how far its truck has travelled (Travelled), and the line raises its checkpoint
/// delegates for each Split or Finish node the truck reaches.
/// </summary>
public class BaseRacingLine : MonoBehaviour
{
    public delegate void OnCheckpoint(RacingLineNode node);

    /// <summary>
    /// In order of distance; the last node ends the track.
    /// </summary>
    public List<RacingLineNode> nodes;
    private OnCheckpoint onCheckpoint;
    private float travelled;

    public float trackLength
    {
        get { return nodes[nodes.Count - 1].distance; }
    }

    public void AddCheckpointDelegate(OnCheckpoint del)
    {
        onCheckpoint += del;
    }

    /// <summary>
    /// The point at fraction u (0 to 1) of the track, placed between the two nodes around it.
    /// </summary>
    public RacingLineNode GetNode(float u)
    {
        float distance = u * trackLength;
        int i = 1;
        while (i < nodes.Count - 1 && nodes[i].distance < distance)
        {
            i++;
        }
        RacingLineNode from = nodes[i - 1];
        RacingLineNode to = nodes[i];
        RacingLineNode node = new RacingLineNode();
        node.distance = distance;
        node.position = Vector3.Lerp(from.position, to.position, (distance - from.distance) / (to.distance - from.distance));
        return node;
    }

    /// <summary>
    /// The truck on this line has travelled this far from the start.
    /// </summary>
    public void Travelled(float distance)
    {
        foreach (RacingLineNode node in nodes)
        {
            if (node.nodeType != NodeType.Normal && travelled < node.distance && node.distance <= distance && onCheckpoint != null)
            {
                onCheckpoint(node);
            }
        }
        travelled = distance;
    }
}
