/*
 * Holds the description, price and power labels and the button of one upgrade.
 */
using UnityEngine;

public class UIFullPowerUpgrade : MonoBehaviour
{
    public SpriteText description;
    public SpriteText price;
    public SpriteText pwr;
    public UIButton3D button;
}
