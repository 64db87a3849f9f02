// Stand-in for Prime31's StoreKit plugin (iOS in-app purchases): only the plain types 001 names. It holds no
// billing at all, so nothing is ever paid.
using UnityEngine;

namespace Prime31
{
	public class StoreKitReceipt
	{
	}

	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}
