/*
 * Runs the drag race timing panel. Begin records the start time, registers CheckpointReached with
 * the racing line and turns updating on. From then on an outside caller drives it:
 * ManualFixedUpdate refreshes the total time and the live split, and Positions stores the progress
 * values that UpdateLead reads, so Positions must come first. At a split the elapsed time goes to
 * the drag mode's split display and the live split pauses for two seconds; at the finish all
 * updating stops. Reset clears the text and flags between races, and showing and hiding are queued
 * through Delayed under the tag "UIDragSplits".
 */
using UnityEngine;
using System;

public class UIDragSplits : Menu
{
    public UVTimerText bestTime;
    public UVTimerText totalTime;
    public UVTimerText reaction;
   
    public SpriteText[] labels;
    public SpriteText position;
    public SpriteText lead;
    public SpriteText leadLabel;
   
   
    private float startTime;
    private RacingLine racingLine;
    
    int currentSplit = 0;
    /// <summary>
    /// Seconds since Begin, refreshed by ManualFixedUpdate and read by CheckpointReached, so a
    /// split shows the value from the latest update.
    /// </summary>
    float currentTimeSpan;
    float reactionTime;
    int currentPosition = 1;


    float player;
    float competitor;
    float trackLength;

    /// <summary>
    /// Gates the time and lead updates; set by Begin, cleared by Reset and at the finish.
    /// </summary>
    bool allowUpdate;

    /// <summary>
    /// Gates the live split label; Delayed turns it back on two seconds after Begin and two seconds
    /// after each split.
    /// </summary>
    public bool allowSplitUpdate;

    string timeString;

    private GameModeDrag gameModeDrag;

    public override void OnDestroy()
    {
        racingLine = null;
        gameModeDrag = null;
        base.OnDestroy();
    }

    public void AllowSplitUpdate()
    {
        allowSplitUpdate = true;
    }
    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {   
        // Queues hiding with no delay so the panel starts hidden until Show is called.
        Hide(0,0);

        // In any other game mode gameModeDrag stays null, and every dragInstance use below checks
        // for that.
        if (GameModeMachine.Instance.Mode == GameModeDrag.Instance)
        {
            this.gameModeDrag = (GameModeDrag)GameModeMachine.Instance.Mode;
        }
    }

    int intLead;
    public void UpdateLead()
    {
        if(allowUpdate)
        {
            // Example: player 0.5, competitor 0.4, trackLength 400 gives (200 - 160) * 3.28 =
            // 131.2, which rounds to 131.
            intLead = Mathf.RoundToInt(((player * trackLength) - (competitor * trackLength)) * 3.28f );
            // A negative lead shows its absolute value at brightness 1. Zero or positive takes the
            // other branch and is shown with the colour tag at brightness 1.5.
            if(intLead < 0)
            {
                this.lead.Text = Mathf.Abs(intLead).ToString();
                this.lead.renderer.material.SetFloat("_Brightness", 1f);
            }
            else
            {
                this.lead.Text = "[#00ff12]" +  Mathf.Abs(intLead).ToString();
                this.lead.renderer.material.SetFloat("_Brightness", 1.5f);
            }
        }
    }

    /// <summary>
    /// Begin the drag using the specified racingLine.
    /// </summary>
    /// <param name='racingLine'>
    /// Racing line.
    /// </param>
    public void Begin(RacingLine racingLine)
    {
        EZAnimator.instance.Stop(position.gameObject);
        this.racingLine = racingLine;
        // From here on, every checkpoint on this racing line calls CheckpointReached.
        this.racingLine.AddCheckpointDelegate(this.CheckpointReached);
        this.startTime = Time.time;
        this.allowUpdate = true;
        leadLabel.Text = "FT";
        Delayed.Add(AllowSplitUpdate, 2f, "UIDragSplits");
    }


    /// <summary>
    /// Reset this instance.
    /// </summary>
    public void Reset()
    {
        // Clears the displayed lead and position, and puts currentPosition back to its start so the
        // next race's order is shown again; currentSplit is not reset here.
        reactionTime = 0;
        currentPosition = 1;
        this.allowUpdate = false;
        this.startTime = 0;
        lead.Text = string.Empty;
        position.Text = string.Empty;
        leadLabel.Text = string.Empty;
    }
    
    /// <summary>
    /// Checkpoints the reached.
    /// </summary>
    /// <param name='node'>
    /// Node.
    /// </param>
    private void CheckpointReached(RacingLineNode node)
    {
        if ( node.nodeType == NodeType.Split )
        {
            // This holds the live split label still for two seconds so the split just shown stays
            // readable, then the label resumes.
            this.allowSplitUpdate = false;
            Delayed.Add(AllowSplitUpdate, 2f, "UIDragSplits");
            if (gameModeDrag != null)
                gameModeDrag.dragInstance.DisplaySplit(TimeHelperS.SSmmmDot(currentTimeSpan));
            
            currentSplit++;
        }
        else if ( node.nodeType == NodeType.Finish )
        {
            // Nothing re-enables the flags here, so the total and split keep their last values
            // until the next Begin.
            this.allowSplitUpdate = false;
            this.allowUpdate = false;
            if (gameModeDrag != null)
                gameModeDrag.dragInstance.DisplaySplit(TimeHelperS.SSmmmDot(currentTimeSpan));
            currentSplit++;
        }
    }


    public void Positions(float player, float competitor, float trackLength)
    {
        this.player = player;
        this.competitor = competitor;
        this.trackLength = trackLength;


        // The text changes only when the order flips, and equal progress changes nothing. Because
        // currentPosition starts at 1, "1st" is first written only after the player has been
        // behind.
        if (player > competitor)
        {
            if( currentPosition == 2)
            {
                currentPosition = 1;
                position.Text = "[#00ff12]1st";
                EZAnimator.instance.Stop(position.gameObject);
                AnimateScale.Do(position.gameObject, EZAnimation.ANIM_MODE.FromTo, Vector3.zero, new Vector3(1f, 1f, 1f), new EZAnimation.Interpolator(EZAnimation.spring), 0.5f, 0f, null, null);
            }
        }
        else if (player < competitor)
        {
            if (currentPosition == 1)
            {
                currentPosition = 2;
                position.Text = "2nd";
                EZAnimator.instance.Stop(position.gameObject);
                AnimateScale.Do(position.gameObject, EZAnimation.ANIM_MODE.FromTo, Vector3.zero, new Vector3(1f, 1f, 1f), new EZAnimation.Interpolator(EZAnimation.spring), 0.5f, 0f, null, null);
            }
        }
    }
    
    public void ManualFixedUpdate()
    {
        if ( this.allowUpdate )
        {
            // Elapsed time comes from Unity's frame time less the start time stored by Begin.
            currentTimeSpan = Time.time - startTime;

            this.timeString = TimeHelperS.SSmmmDot(currentTimeSpan);
            totalTime.Text = timeString;

            if (this.allowSplitUpdate && this.gameModeDrag != null && this.gameModeDrag.dragInstance != null)
            {
                this.gameModeDrag.dragInstance.split.Text = timeString;
            }
        }
    }

    /// <summary>
    /// Show the specified delay and duration.
    /// </summary>
    /// <param name='delay'>
    /// Delay.
    /// </param>
    /// <param name='duration'>
    /// Duration.
    /// </param>
    public void Show( float delay, float duration )
    {
        Delayed.Add(ShowText, delay, "UIDragSplits");
    }

    private void ShowText()
    {
        this.Visibility = true;
        reaction.renderer.enabled = true;
        bestTime.renderer.enabled = true;
        totalTime.renderer.enabled = true;
    }

    private void HideText()
    {
        this.Visibility = false;
        reaction.renderer.enabled = false;
        bestTime.renderer.enabled = false;
        totalTime.renderer.enabled = false;
    }

    private void FadeIn(SpriteText s, float delay, float duration)
    {
        // The zero-duration call snaps the alpha to the starting colour, so the timed fade always
        // begins from fully transparent; FadeOut does the same from fully opaque.
        FadeTextAlpha.Do(s, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), new EZAnimation.Interpolator(EZAnimation.linear), 0f, 0f, null, null);
        FadeTextAlpha.Do(s, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), new EZAnimation.Interpolator(EZAnimation.linear), duration, delay, ShowVisible, null);
    }

    private void FadeOut(SpriteText s, float delay, float duration)
    {
        FadeTextAlpha.Do(s, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 1f), new EZAnimation.Interpolator(EZAnimation.linear), 0f, 0f, null, null);
        FadeTextAlpha.Do(s, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), new EZAnimation.Interpolator(EZAnimation.linear), duration, delay, null, HideVisible);
    }

    private void ShowVisible(EZAnimation animation)
    {
        this.Visibility = true;
    }

    private void HideVisible(EZAnimation animation)
    {
        this.Visibility = false;
    }

    /// <summary>
    /// Hide the specified delay and duration.
    /// </summary>
    /// <param name='delay'>
    /// Delay.
    /// </param>
    /// <param name='duration'>
    /// Duration.
    /// </param>
    public void Hide( float delay, float duration )
    {
        Delayed.Add(HideText, delay, "UIDragSplits");
    }
}
