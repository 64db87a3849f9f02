using UnityEngine;

/// <summary>
/// Time texts: seconds and milliseconds.
/// </summary>
public static class TimeHelperS
{
    /// <summary>
    /// Whole seconds as "SS:mmm", e.g. 5 is "05:000".
    /// </summary>
    public static string SSmmm(int seconds)
    {
        return Text(seconds, ":");
    }

    /// <summary>
    /// Seconds as "SS.mmm", e.g. 12.3456 is "12.346".
    /// </summary>
    public static string SSmmmDot(float seconds)
    {
        return Text(seconds, ".");
    }

    private static string Text(float seconds, string separator)
    {
        int milliseconds = Mathf.RoundToInt(seconds * 1000);
        return (milliseconds / 1000).ToString("00") + separator + (milliseconds % 1000).ToString("000");
    }
}
