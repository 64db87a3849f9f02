using UnityEngine;
using Prime31;
using Prime31.StoreKit;


/// <summary>
/// Has no members, so adding this component to an object handles no StoreKit events.
/// </summary>
public class StoreKitEventListener : MonoBehaviour
{}
