using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// STores information about the racinglane such racingline and nodes that makes up the racing line, and the heuristic modifier that represents
/// the distance between two nodes.  The road is divided into n number of nodes responding to the heuristic modifier  between 0 and 1. 
/// 
/// </summary>

[System.Serializable]
public class RacingLineInformation{

    public BaseRacingLine racingLine{ get; private set; }
	public List <RacingLineNode> nodes { get; private set;}
	
	public KDTree nodeTree{ get; private set; }

	public float step{ get; private set;}
	
	/// <summary>
	/// One-argument form places nodes one unit of track length apart.
	/// </summary>
	public RacingLineInformation(BaseRacingLine racingLine): this(racingLine, 1.0f){
	}

	public RacingLineInformation(BaseRacingLine  racingLine, float distanceBetweenNodes){
		this.racingLine = racingLine;

        try
        {
            // step, u, between 0 and 1.
            step = distanceBetweenNodes / racingLine.trackLength;
            List<Vector3> nodePositions = new List<Vector3>();
            nodes = new List<RacingLineNode>();

            //For every step create a node on the racing line.  
            for (float u = 0f; u < 1f; u += step)
            {
                RacingLineNode node = racingLine.GetNode(u);
                nodePositions.Add(node.position);
                nodes.Add(node);
            }
            // Tree indices match list order, so a nearest-point hit maps straight into nodes.
            nodeTree = KDTree.MakeFromPoints(nodePositions.ToArray());
        }
        catch (NullReferenceException){
            //No spline info nodes defined.
        }
	}

}
