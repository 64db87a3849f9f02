/*
 * Sets or clears collision ignoring between every enabled collider in the first array and every
 * enabled collider in the second.
 */
using UnityEngine;

public class PhysicsHelper
{
    public static void IgnoreCollisions ( Collider[] colliders1, Collider[] colliders2, bool ignore ) {
        foreach ( var wc in colliders1) {
            if ( !wc.enabled)
                continue;

            foreach ( var c in colliders2) {
                if ( !c.enabled )
                    continue;

                Physics.IgnoreCollision ( wc, c, ignore );
            }
        }
    }
}
