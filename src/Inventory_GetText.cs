/*
 * Shows the hovered inventory item's text in this object's UILabel once the inventory has loaded,
 * and hides the label when nothing is hovered.
 */
using UnityEngine;

public class Inventory_GetText : MonoBehaviour {
	UILabel text;
	
	public void Start ()
	{
		text = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	public void Update ()
	{
		if (Inventory.Get().loaded)
		{
		    if(Inventory.Get().GetMouseOver() != -1)
			{
			   text.enabled = true;
			   text.text = Inventory.Get().GetMouseOverText();
			}
			else
			{
			   text.enabled = false;
			}
		}
	}
}
