/*
 * Holds the position, score, points and cash labels for one end result.
 */
using UnityEngine;

public class UIEndPosition : MonoBehaviour
{
    public SpriteText position;
    public SpriteText score;
    public SpriteText points;
    public SpriteText cash;
}
