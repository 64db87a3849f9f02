/*
 * Defines two connection options as distinct single-bit values, 0x0001 and 0x0002.
 */
using UnityEngine;

public enum CBPBladepadConnectionMask
{
	Restore=0x0001,
	PairNew=0x0002
}
