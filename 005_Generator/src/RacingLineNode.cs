using UnityEngine;

[System.Serializable]
public class RacingLineNode
{
    public NodeType nodeType;
    public Vector3 position;
    /// <summary>
    /// Distance from the start along the track.
    /// </summary>
    public float distance;
}

public enum NodeType
{
    Normal, Split, Finish
}
