/*
 * Base component whose virtual pause and unpause hooks do nothing unless a subclass overrides
 * them.
 */
using UnityEngine;

public class Pausable : MonoBehaviour {

    public virtual void OnPause () {
    }

    public virtual void OnUnpause () {
    }
}
