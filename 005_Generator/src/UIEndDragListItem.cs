/*
 * Holds the position, name, seconds and over labels of one drag result row.
 */
using UnityEngine;

public class UIEndDragListItem : MonoBehaviour
{
    public SpriteText position;
    public SpriteText displayName;
    public SpriteText seconds;
    public SpriteText over;
}
