/*
 * Counts a displayed integer toward the target set via Number and calls numberFinished once it
 * gets there; SetNumber jumps straight to a value without animating.
 */
using UnityEngine;

public class UINumber : MonoBehaviour
{
	int target;
	bool changed;
	int numberAnimated = 1;
	int lastUpdate;
	bool raised;

	public delegate void UINumberFinished ();
	public UINumberFinished numberFinished;
	
	SpriteText number;
	float animateSpeed;
	
	void Awake()
	{
		number = GetComponent<SpriteText>();
		homePosition = transform.position;
	}
	 
	public int Number
	{
		get{ return target; }
		set { target = value; changed = false; }
	}
	
	
	public void SetNumber (int number)
	{
		numberAnimated = number;
		target = number;
		changed = false;
	}
	

	Vector3 homePosition;
	public void Error()
	{
		transform.position = homePosition;
		Crash.Do (gameObject, new Vector3 (0.1f, 0.1f, 0.1f), 0.5f);
	}
	
	void Update ()
	{
		if (numberAnimated!=lastUpdate)
		{
			number.Text = Mathf.RoundToInt(numberAnimated).ToString();
			lastUpdate = numberAnimated;
		}
		
		if (numberAnimated!=target)
		{
			if (!changed)
			{
				changed = true;
				// The speed is fixed when a new target starts, at five times the gap: from 0 to
				// 100 the count moves 500 per second and takes about 0.2 s.
				animateSpeed = Mathf.Abs (target-numberAnimated) *5;
			}

			numberAnimated = (int)Mathf.MoveTowards (numberAnimated, target, Mathf.Max (1f, Time.deltaTime*animateSpeed));
		}
		else
		{
			// The code never resets raised, so the callback fires at most once per component.
			if (numberFinished!=null && !raised)
			{
				raised=true;
				numberFinished();
			}
			changed = false;
		}
	}
}
