/*
 * Animates a dollar-formatted cash text toward a target, with an optional multiplier prefix.
 * Setting Cash restarts the count from the value shown. Each frame Update redraws the text if the
 * value moved, then interpolates with a factor that grows by elapsed seconds, so any count takes
 * about one second. On arrival it runs the one-shot finish handler.
 */
using System;

using UnityEngine;

public class UICashCustom : MonoBehaviour
{	
	public delegate void UICashFinished();
	
	private int target;
	private int cashAnimated;
	
	private bool changed = false;
	
	private int lastUpdate;
	private int initialAmount;
	private float lerp;
	
	private bool raised = false;
	public UICashFinished cashFinished;
	
	private SpriteText cash;
	
	private float animateSpeed;
	
	Vector3 homePosition;
	public int multiplier = 1;
	
	void Awake()
	{		
		cash = GetComponent(typeof(SpriteText)) as SpriteText;	
		homePosition = transform.position;
		cash.Text = String.Format("{0:$#,##0}", 0);
	}
	
	public int Cash
	{
		get { return target; }
		set { target = value; changed = false; }
	}
	
	public void SetCash(int cash)
    {
        this.Cash = cash;
    }

    public void SetCash(int cash, int multi)
    {
        this.Cash = cash;
		this.multiplier = multi;
    }
	
	public void Finish()
	{
		if(cashAnimated != target)
		{
			// Jumps straight to the target and calls Update at once so the text shows it without
			// waiting a frame.
			cashAnimated = target;
			Update();
		}
	}
	
	public void Error()
	{
		transform.position = homePosition;
		Crash.Do(gameObject,new Vector3(0.1f, 0.1f, 0.1f), 0.50f);
	}

    void Update()
	{
		if(cashAnimated != lastUpdate)
		{
            if (multiplier > 1)
            {
                cash.Text = multiplier + "x " + (String.Format("{0:$#,##0}", cashAnimated));
            }
            else
            {
                cash.Text = String.Format("{0:$#,##0}", cashAnimated);
            }
            lastUpdate = cashAnimated;
		}
		
		if(cashAnimated != target)
		{
			if(!changed)
			{
				initialAmount = cashAnimated;
				changed = true;
				lerp = 0;
				raised = false;
			}
			
			// Example: counting 0 to 1000, once lerp reaches 0.25 the shown value is 250;
			// Mathf.Lerp clamps the factor at 1, so the target is always reached.
			cashAnimated = (int)Mathf.Lerp(initialAmount, target, lerp);
			lerp +=Time.deltaTime;
			
		}
		else
		{
			// Raised once a count. The handler is then dropped, so it must be set again for a
			// later count.
			if(cashFinished != null && !raised)
			{
				raised = true;
				cashFinished();
				cashFinished = null;
			}
			
			changed = false;
		}
	}
}
