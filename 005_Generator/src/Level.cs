using UnityEngine;

/// <summary>
/// Marks the level screen a truck is set up in.
/// </summary>
public class Level : MonoBehaviour
{
}
