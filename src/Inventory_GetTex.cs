/*
 * Shows the hovered inventory item's texture on this object's UITexture once the inventory has
 * loaded, and hides it when nothing is hovered.
 */
using UnityEngine;

public class Inventory_GetTex : MonoBehaviour {
	UITexture tex;
	
	public void Start ()
	{
		tex = GetComponent(typeof(UITexture)) as UITexture;
	}
	
	public void Update ()
	{
		if(!enabled){return;}
		
		if (Inventory.Get().loaded)
		{
		    if(Inventory.Get().GetMouseOver() != -1)
			{
			   tex.enabled = true;
			   tex.mainTexture = Inventory.Get().GetMouseOverTex();
			}
			else
			{
			   tex.enabled = false;
			}
		}
	}
}
