/*
 * Shows a price and its label on a buy panel and runs every registered buy handler when its button
 * is tapped or released. Error puts the panel back where it stood at Start and shakes it.
 */
using System.Globalization;

using UnityEngine;

public class UIBuy : Menu
{
public delegate void OnBuy();
	private int realCost;
	
	public SpriteText cost;
	public SpriteText costName;
	public int Cost
	{
		get { return realCost; }
		set
		{
			realCost = value;
			// Uses the "c0" currency pattern of a fresh NumberFormatInfo, so the text does not
			// follow the device's current culture.
			cost.Text = value.ToString("c0", nfi);
		}
	}
	
	public string Name
	{
		get { return costName.Text; }
		set { Language.Update(costName, value); }
	}
	
	public UIButton buy;
	
	private OnBuy onBuy;
	
	public override void OnUpdateLanguage()
	{
		
	}
	
	void Start()
	{
		base.Start();
		
		buy.AddInputDelegate(BuyInput);
		homePosition = transform.position;
	}
	
	void BuyInput(ref POINTER_INFO pointer)
	{
		if(pointer.evt == POINTER_INFO.INPUT_EVENT.TAP ||
			pointer.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			if(onBuy != null)
				onBuy();
		}
	}
	
	Vector3 homePosition;		
	NumberFormatInfo nfi = new NumberFormatInfo();
	
	public void AddBuyDelegate(OnBuy del)
	{
		// Handlers stack, and adding one twice runs it twice, until ClearBuyDelegate drops them
		// all.
		onBuy += del;
	}
	
	public void ClearBuyDelegate()
	{
		onBuy = null;
	}
	
	public void Error()
	{
		transform.position = homePosition;
		
		Crash.Do(gameObject, new Vector3(0.1f, 0.1f, 0.1f), 0.50f);
	}
}
