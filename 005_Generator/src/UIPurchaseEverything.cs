/*
 * Menu offering one in-app purchase that unlocks everything: Awake wires the buy and back buttons
 * and caches the current garage mode, and a tap on either button hides the menu, the buy button
 * first starting the purchase.
 */
using UnityEngine;

public class UIPurchaseEverything : Menu
{
    public SpriteText description;
    public SpriteText inappPrice;

    public UIButton3D back;
    public UIButton inappButton;

    GameModeGarage gameModeGarage;

    
    public override void OnUpdateLanguage()
    {
    }
    void Awake()
    {
        back.SetInputDelegate(BackDelegate);
        inappButton.SetInputDelegate(BuyDelegate);

        // The cast throws if the active mode is not a garage mode.
        gameModeGarage = (GameModeGarage)GameModeMachine.Instance.Mode;
    }
    public override void OnDestroy()
    {
        base.OnDestroy();

        gameModeGarage = null;
    }
    void BuyDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            Generator.UI.Info("PLEASE WAIT...", string.Empty);
            Store.PurchaseProduct(Store.PRODUCT_ID.UNLOCK_EVERYTHING, gameModeGarage.InAppPurchased, false);
            Visibility = false;
        }
    }
    void BackDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            Visibility = false;
        }
    }
}
