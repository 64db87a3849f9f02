/*
 * Steps a material's main texture vertically through a list of offsets, where each offset is one
 * frame with its own duration. Play picks an animation, restarts at frame zero and applies its
 * first offset. Update then waits out the current frame's time, advances to the next frame
 * (wrapping to zero after the last) and applies that offset.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AnimateUVAnimation {
    public float[] frame;
    public float[] frameTime;
}

public class AnimateUV : MonoBehaviour {
    public bool playOnStart;
    public AnimateUVAnimation[] animations;
    
    AnimateUVAnimation current;
    float lastChange;
    int currentFrame;

    public Material target;
	
    void Start() {
        if ( playOnStart && animations != null && animations.GetLength(0) > 0 ) {
            Play(0);
        }
    }

    public void Play( int animation ) {
        if ( animations != null && target != null && animation < animations.GetLength(0) ) {
            current = animations[animation];
            lastChange = Time.time;
            currentFrame = 0;
            target.SetTextureOffset("_MainTex", new Vector2(0, current.frame[0]));
        }
    }
	
    void Update () {
        if ( current != null && target != null ) {
            // frameTime is indexed with the same counter as frame, so it needs at least as many
            // entries.
            if ( ( Time.time - lastChange ) >= current.frameTime[currentFrame] ) {
		if ( currentFrame < current.frame.GetUpperBound(0) ) {
		    currentFrame ++;
		} else {
		    currentFrame = 0;
		}
		target.SetTextureOffset("_MainTex", new Vector2(0, current.frame[currentFrame]));
                lastChange = Time.time;
            }
        }
    }
}
