/*
 * A MonoBehaviour with no fields or methods, adding no behaviour.
 */
using UnityEngine;

public class UIVS : MonoBehaviour
{
}
