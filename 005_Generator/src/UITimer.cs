using UnityEngine;

/// <summary>
/// Base of the on-screen timers that Generator.Timers creates and ticks once a frame through
/// ManualUpdate. Once started, a timer runs on the game clock and writes its time to its text.
/// </summary>
public abstract class UITimer : MonoBehaviour
{
    public UVTimerText TimerText;
    public TimerFormat Format;
    /// <summary>
    /// Seconds shown.
    /// </summary>
    protected float time;
    protected bool running;

    public void StartTimer(int seconds)
    {
        time = seconds;
        running = true;
        WriteTime();
    }

    public abstract void ManualUpdate();

    /// <summary>
    /// SSmm: seconds, then hundredths, e.g. 7.25 s is "07:25".
    /// </summary>
    protected void WriteTime()
    {
        int hundredths = Mathf.RoundToInt(time * 100);
        TimerText.Text = (hundredths / 100).ToString("00") + ":" + (hundredths % 100).ToString("00");
    }
}
