// Stand-in for the anti-alias image effect put on cameras (a render-only component): the game only adds, finds and
// removes it, so it has no members; there is no rendering to filter.
using UnityEngine;

public class PostProcessAntiAlias : MonoBehaviour
{
}
