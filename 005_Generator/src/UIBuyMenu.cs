/*
 * A menu holding one button that does nothing when the language changes.
 */
using UnityEngine;

public class UIBuyMenu : Menu
{
	public UIButton button;
	
	public override void OnUpdateLanguage()
    {
    }
}
