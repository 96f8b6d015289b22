/*
 * Switches a set of UI widgets off while the inventory says condition can't be shown, and back on
 * when it can.
 */
using UnityEngine;

public class InventoryInspector : MonoBehaviour {
	public UIWidget[] disableOnUnselectable;
	/// <summary>
	/// Records which state was last applied, so the widgets are only touched when that state
	/// changes and not every frame.
	/// </summary>
	bool disabled;
	public void Update () {
		if(!enabled){return;}
		if(!Inventory.Get().CanInspectorShowCondition() && !disabled)
		{
		    for(int i = 0;i < disableOnUnselectable.Length;i++) {disableOnUnselectable[i].enabled=false;}
		    disabled = true;
		}
		else if(Inventory.Get().CanInspectorShowCondition() && disabled)
		{
		    for(int i = 0;i < disableOnUnselectable.Length;i++) {disableOnUnselectable[i].enabled=true;}
		    disabled = false;
		}
	}
}
