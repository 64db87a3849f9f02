/*
 * Orbiting camera that records frame times while circling a target. Create builds the object and
 * camera, and Begin starts recording and places the camera. Update then moves the camera and
 * samples each frame, and Finish turns the samples into a RollingAverage.
 */
using UnityEngine;
using System.Collections.Generic;

public class PerformanceCam : MonoBehaviour {
    List< float > deltaTimes;
    Transform lookAt;
    Vector3 offset;

    public static PerformanceCam Create ( Transform lookat ) {
        var go = new GameObject ("PerfCam");
        var cam = go.AddComponent<PerformanceCam> ();

        var gocam = go.AddComponent<Camera>();
        // A very low depth renders this camera before cameras with higher depth. The culling mask
        // hides only the "UI MTD" layer.
        gocam.depth = -10000;
        gocam.cullingMask = ~LayerMask.GetMask ( "UI MTD" );

        cam.lookAt = lookat;
        return cam;
    }

    public void Begin () {
        deltaTimes = new List<float> ( 120 );
        offset = Vector3.back * 7f;
        transform.position = lookAt.position + offset;
        transform.LookAt ( lookAt );
    }

    void Update () {
        // deltaTimes stays null until Begin, so before then Update neither moves the camera nor
        // records anything.
        if ( deltaTimes == null )
            return;

        transform.position = lookAt.position + offset;
        transform.LookAt ( lookAt );
        // Turns the offset 180 degrees per second about the vertical axis, so the camera makes one
        // full orbit every two seconds.
        offset = Quaternion.Euler ( 0f, Time.deltaTime * 180f, 0f ) * offset;

        deltaTimes.Add ( Time.deltaTime );
    }

    public RollingAverage Finish () {
        var roll = new RollingAverage ( deltaTimes.Count );

        foreach ( var f in deltaTimes ) {
            roll.AddValue ( f );
        }

        return roll;
    }
}
