/*
 * Declares a MonoBehaviourGUI subclass that has no members of its own.
 */
using UnityEngine;
using Prime31;


public class StoreKitGUIManager : MonoBehaviourGUI
{}
