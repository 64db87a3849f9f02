using UnityEngine;

/// <summary>
/// Marks a part of a prop that can break off.
/// </summary>
public class Breakable : MonoBehaviour
{
}
