/*
 * Declares a two-member enum, Poll and Listen, numbered zero and one.
 */
namespace Moga.Windows.Phone.Unity
{
	enum ControllerMode
	{
		Poll,
		Listen
	}
}
