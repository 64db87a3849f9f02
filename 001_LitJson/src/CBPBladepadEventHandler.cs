/*
 * Declares a void callback type with no parameters for bladepad events.
 */
using UnityEngine;

public delegate void CBPBladepadEventHandler();
