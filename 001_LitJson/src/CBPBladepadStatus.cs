/*
 * Four connection states, in order; NotConnected comes first, so it is the default value 0.
 */
using UnityEngine;

public enum CBPBladepadStatus
{
	NotConnected,
	Restoring,
	Searching,
	Connected
}
