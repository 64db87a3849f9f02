using UnityEngine;

/// <summary>
/// Timer counting up from its start time.
/// </summary>
public class UITimerCountUp : UITimer
{
    public override void ManualUpdate()
    {
        if (running)
        {
            time += Time.deltaTime;
            WriteTime();
        }
    }
}
