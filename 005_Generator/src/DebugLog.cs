using UnityEngine;

public class DebugLog {

    public string debugKey;
    public string debugValue;
    public float debugTime;

    /// <summary>
    /// debugTime holds the Time.time at which the entry was logged, and DoLog compares it
    /// against the throttle interval.
    /// </summary>
    public DebugLog(string key, string val, float time) {
        debugKey = key;
        debugValue = val;
        debugTime = time;
    }
}
