/*
 * Unity component with only an empty constructor, holding no data or behaviour.
 */
using UnityEngine;

public class IntertiaT : MonoBehaviour {
    public IntertiaT () {

    }
}
