/*
 * Shows the condition of the hovered inventory item on whatever label, slider or sprite is on the
 * same object. Each of these is found once in Start and skipped if it is missing. Every frame, it
 * either fills the bar with the condition value and tints it with the part colour, or clears it
 * when nothing is hovered.
 */
using UnityEngine;

public class Inventory_GetCondition : MonoBehaviour {
	UILabel text;
	UISlider slider;
	UITexture sliderColor;
	UISprite sliderColorSprite;
	UISprite sprite;
	
	public void Start ()
	{
		text = GetComponent(typeof(UILabel)) as UILabel;
		slider = GetComponent(typeof(UISlider)) as UISlider;
		sprite = GetComponent(typeof(UISprite)) as UISprite;
		if(slider)
		{
			// The bar's colour can come from a texture or from a sprite on the slider's
			// foreground, so both are looked up.
			sliderColor = slider.foreground.GetComponent(typeof(UITexture)) as UITexture;
			sliderColorSprite = slider.foreground.GetComponent(typeof(UISprite)) as UISprite;
		}
	}
	
	public void Update ()
	{
		if(!enabled){return;}
		
		// When condition can't be shown, only a slider is changed, to a nearly empty value. With
		// no slider the else branch runs, so the text and sprite keep updating.
		if(!Inventory.Get().CanInspectorShowCondition() && slider != null) {slider.sliderValue = 0.001f;}
		else
		{
		    // Nothing is updated until the inventory has loaded, so the widgets keep their scene
		    // values until then.
		    if (Inventory.Get().loaded)
		    {
			    // When nothing is hovered the label keeps its last text, while the slider and
			    // sprite are reset to 0.
			    if(text != null && Inventory.Get().GetMouseOver() != -1) {text.text = Inventory.Get().GetConditionText();}
				if(slider != null)
				{
					if(Inventory.Get().GetMouseOver() != -1)
					{
					    slider.sliderValue = Inventory.Get().GetConditionValue();
						if(sliderColor) {sliderColor.color = Inventory.Get().GetPartColor(slider.sliderValue);}
						if(sliderColorSprite) {sliderColorSprite.color = Inventory.Get().GetPartColor(slider.sliderValue);}
					}
					else
					{
					    slider.sliderValue = 0;
					}
				}
				if(sprite != null)
				{
					if(Inventory.Get().GetMouseOver() != -1)
					{
					    sprite.fillAmount = Inventory.Get().GetConditionValue();
						sprite.color = Inventory.Get().GetPartColor(sprite.fillAmount);
					}
					else
					{
					    sprite.fillAmount = 0;
					}
				}
			}
		}
	}
}
