using UnityEngine;
using Prime31;
using Prime31.StoreKit;


/// <summary>
/// Has no members, so it draws no store test menu.
/// </summary>
public class StoreKitGUIManager : MonoBehaviourGUI
{}
