/*
 * Declares a MonoBehaviour subclass that has no members of its own.
 */
using UnityEngine;
using Prime31;


public class StoreKitEventListener : MonoBehaviour
{}
