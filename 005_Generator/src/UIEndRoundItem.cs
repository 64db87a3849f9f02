/*
 * Holds one end-of-round label and its OID value.
 */
using UnityEngine;

public class UIEndRoundItem : MonoBehaviour
{
    public int OID
    {
        get;
        set;
    }
    public SpriteText text;
}
