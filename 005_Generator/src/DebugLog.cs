using UnityEngine;

public class DebugLog {

    public string debugKey;
    public string debugValue;
    public float debugInterval;

    /// <summary>
    /// debugInterval holds the Time.time at which the entry was logged, and DoLog compares it
    /// against the throttle interval.
    /// </summary>
    public DebugLog(string key, string val, float interval) {
        debugKey = key;
        debugValue = val;
        debugInterval = interval;
    }
}
