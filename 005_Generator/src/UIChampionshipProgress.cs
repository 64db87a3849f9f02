/*
 * Holds the widgets of a championship progress screen: standings names and points, current event
 * details, trophies, winnings and cash displays, logos, and links to the ladder and
 * end-of-championship menus. It does nothing when the language changes.
 */
using UnityEngine;

public class UIChampionshipProgress : Menu
{
    public static UIChampionshipProgress instance;
    public Renderer championshipDisplay;
    public Material[] championshipMaterial;

    public UIButton race;
    public UIButton3D back;

    public SpriteText[] names;
    public SpriteText[] points;

    public SpriteText eventProgress;
    public SpriteText eventName;
    public SpriteText eventType;
	
	public SpriteText event1stPlace;

    public Renderer eventDisplay;
    public Material highlightTextMaterial;

    public UITrophy[] trophies;

    public SpriteText position;
    public UICashCustom winnings;
    public SpriteText winnings_animated;
    public UICash cash;

    public SimpleSprite[] championshipLogo;

    public Menu ladder;
    public Menu endChampionship;
	
	public override void OnUpdateLanguage()
	{
	}
}
