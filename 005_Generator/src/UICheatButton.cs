/*
 * Data holders for a purchasable item button and an empty menu component.
 */
using UnityEngine;

public class UICheatButton : MonoBehaviour
{
    public SpriteText description;
    public SpriteText price;
    public UIButton button;
    public int productIdentifier = 0;
}

public class UICheatMenu: MonoBehaviour 
{

}
