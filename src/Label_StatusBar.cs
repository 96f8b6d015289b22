/*
 * Every frame, writes the global money, XP or job count into this object's label, chosen by the
 * public flags.
 */
using UnityEngine;

public class Label_StatusBar : MonoBehaviour {
	UILabel text;
	public bool money;
	public bool xp;
	public bool jobs;
	float currentMoney;
	float currentXP;
	int showMoney;
	int showXP;
	
	public void Start () {
		text = GetComponent(typeof(UILabel)) as UILabel;
	}

	public void Update () {
		// If more than one flag is set, the last one checked wins: jobs overwrites xp, and xp
		// overwrites money.
		if(money){text.text = GlobalData.money + " " + Localization.instance.Get("GUI_Waluta");}
		if(xp){text.text = GlobalData.xp.ToString();}
		if(jobs){text.text = GlobalData.jobs.ToString();}
	}
}
