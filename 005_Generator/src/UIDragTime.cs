/*
 * Holds the drag time labels and a count-up timer, reached through a static Instance that finds
 * the object in the scene on first use. Awake blanks the labels and creates the timer, and Drag
 * starts it with the given value.
 */
using UnityEngine;

public class UIDragTime : MonoBehaviour
{
    protected static UIDragTime instance;

    public SpriteText[] splits;
    public SpriteText totalTime;
    public SpriteText bestTime;
    public UITimerCountUp totalTimer;

    public static UIDragTime Instance
    {
        get
        {
            // Unity's bool test is also false for a destroyed object, so this searches again after
            // OnDestroy clears it.
            if ( !instance )
            {
                instance = (UIDragTime)GameObject.FindObjectOfType( typeof( UIDragTime ) );
            }

            return instance;
        }
    }

    public void Awake()
    {
        // Requires splits to have at least three entries.
        splits[0].Text = string.Empty;
        splits[1].Text = string.Empty;
        splits[2].Text = string.Empty;
        totalTime.Text = string.Empty;
        bestTime.Text = string.Empty;
        totalTimer = Generator.Timers.CreateCountUp(TimerFormat.SSmm);
    }

    public void Drag(int time)
    {
        totalTimer.StartTimer(time);
    }

    public delegate void OnStagingStaged( CarController truck );

    public delegate void OnTimerStopped();

    /// <summary>
    /// Removes the instance when done.
    /// </summary>
    private void OnDestroy()
    {
        instance = null;
    }
}
