using UnityEngine;

/// <summary>
/// Timer counting down from its start time and stopping at zero.
/// </summary>
public class UITimerCountDown : UITimer
{
    public override void ManualUpdate()
    {
        if (running)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = 0;
                running = false;
            }
            WriteTime();
        }
    }
}
