/*
 * Every frame, copies one GlobalData statistic into the UILabel on the same object, chosen by
 * which Stats_ flag is ticked.
 */
using System;
using UnityEngine;

[Serializable]
public class StatsLabels : MonoBehaviour
{
	/// <summary>
	/// Found in Awake and used in Update without a null check, so the object must carry a UILabel.
	/// </summary>
	private UILabel label;
	
	public bool Stats_Bolts;
	
	public bool Stats_PartsUnmounted;
	
	public bool Stats_MoneyIncome;
	
	public bool Stats_CarsOwned;
	
	public bool Stats_JobsCompletted;
	
	public bool Stats_CarsSold;
	
	public bool Stats_MoneyIncomeCars;
	
	public bool Stats_MoneyIncomeParts;
	
	public bool Stats_PartsRepaired;
	
	public StatsLabels()
	{
	}
	
	public virtual void Awake()
	{
		label = ((UILabel)this.GetComponent(typeof(UILabel)));
	}
	
	/// <summary>
	/// Each ticked flag overwrites the text in this order, so with several set the last ticked one
	/// in the list wins; for example, with Stats_Bolts and Stats_CarsSold both set, the label shows
	/// CarsSold. With none set, the label keeps its old text.
	/// </summary>
	public virtual void Update()
	{
		if (Stats_Bolts)
		{
			label.text = GlobalData.Stats_Bolts.ToString();
		}
		if (Stats_PartsUnmounted)
		{
			label.text = GlobalData.Stats_PartsUnmounted.ToString();
		}
		if (Stats_MoneyIncome)
		{
			label.text = GlobalData.Stats_MoneyIncome.ToString();
		}
		if (Stats_CarsOwned)
		{
			label.text = GlobalData.Stats_CarsOwned.ToString();
		}
		if (Stats_JobsCompletted)
		{
			label.text = GlobalData.Stats_JobsCompletted.ToString();
		}
		if (Stats_CarsSold)
		{
			label.text = GlobalData.Stats_CarsSold.ToString();
		}
		if (Stats_MoneyIncomeCars)
		{
			label.text = GlobalData.Stats_MoneyIncomeCars.ToString();
		}
		if (Stats_MoneyIncomeParts)
		{
			label.text = GlobalData.Stats_MoneyIncomeParts.ToString();
		}
		if (Stats_PartsRepaired)
		{
			label.text = GlobalData.Stats_PartsRepaired.ToString();
		}
	}
}
