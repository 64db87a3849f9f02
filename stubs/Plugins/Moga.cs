// Stand-in for the Moga controller SDK (a device): MogaInput reports what the host's part says the controller
// does. The host sets the connection state, the supported controller version, the keys held (by the device's
// key codes) and the axis values (by the device's axis ids); RegisterInputKey/RegisterInputAxis map Unity key
// codes and axis names to those, as the SDK does. GetKeyDown/GetKeyUp compare with the previous frame like
// Unity's Input: MogaInput's own LateUpdate keeps that copy. The latest MogaInput to wake is the device.
using System.Collections.Generic;
using UnityEngine;

public enum MogaMotionAxis
{
	AXIS_X = 0,
	AXIS_Y = 1,
	AXIS_Z = 11,
	AXIS_RZ = 14,
	AXIS_LTRIGGER = 17,
	AXIS_RTRIGGER = 18
}

public enum MogaMotionStates
{
	ACTION_STATE_CONNECTED = 1
}

public enum MogaSupportedControllers
{
	APP_MOGA_SUPPORT = 0,
	APP_MOGAPRO_SUPPORT = 1
}

public class MogaInput : MonoBehaviour
{
	static MogaInput device;

	int state;
	int supportedVersion;
	Dictionary<KeyCode, int> keyCodes = new Dictionary<KeyCode, int>();
	Dictionary<string, int> axisIds = new Dictionary<string, int>();
	HashSet<int> keysHeld = new HashSet<int>();
	HashSet<int> keysHeldBefore = new HashSet<int>();
	Dictionary<int, float> axisValues = new Dictionary<int, float>();

	void Awake()
	{
		device = this;
	}

	void LateUpdate()
	{
		keysHeldBefore = new HashSet<int>(keysHeld);
	}

	public static void SetState(int state)
	{
		device.state = state;
	}

	public static void SetSupportedVersion(int version)
	{
		device.supportedVersion = version;
	}

	public static void SetKey(int keyCode, bool held)
	{
		if (held)
			device.keysHeld.Add(keyCode);
		else
			device.keysHeld.Remove(keyCode);
	}

	public static void SetAxis(int axisId, float value)
	{
		device.axisValues[axisId] = value;
	}

	public static void RegisterInputKey(KeyCode key, int keyCode)
	{
		device.keyCodes[key] = keyCode;
	}

	public static void RegisterInputAxis(string name, int axisId)
	{
		device.axisIds[name] = axisId;
	}

	public static int GetControllerState()
	{
		return device.state;
	}

	public static int GetControllerSupportedVersion()
	{
		return device.supportedVersion;
	}

	public static float GetAxis(string name)
	{
		int axisId;
		float value;
		if (device.axisIds.TryGetValue(name, out axisId) && device.axisValues.TryGetValue(axisId, out value))
			return value;
		return 0;
	}

	public static bool GetKeyDown(KeyCode key)
	{
		int keyCode;
		return device.keyCodes.TryGetValue(key, out keyCode) && device.keysHeld.Contains(keyCode) && !device.keysHeldBefore.Contains(keyCode);
	}

	public static bool GetKeyUp(KeyCode key)
	{
		int keyCode;
		return device.keyCodes.TryGetValue(key, out keyCode) && !device.keysHeld.Contains(keyCode) && device.keysHeldBefore.Contains(keyCode);
	}
}
