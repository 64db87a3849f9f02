/*
 * Holds the button used as one end-of-round line.
 */
using UnityEngine;

public class UIEndRoundItemLine : MonoBehaviour
{
    public UIButton line;
}
