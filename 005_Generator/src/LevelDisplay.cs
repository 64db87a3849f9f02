/*
 * Unity component whose only state is a public camera field, settable from the inspector or other
 * scripts.
 */
using UnityEngine;

public class LevelDisplay : MonoBehaviour {
    public LevelDisplay () {
    }

    public Camera displayCamera;
}
