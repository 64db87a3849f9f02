/*
 * Declares an internal class that has no members at all.
 */
using Moga.Windows.Phone;

namespace Moga.Windows.Phone.Unity
{
	internal class ControllerUnity
	{
	}
}
