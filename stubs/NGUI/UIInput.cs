// Stand-in for the NGUI interface kit (UIInput): a text field shown on its label; Submit sends the text to the receiver.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	public bool selected;

	string mText;

	// Starts as the label's text; setting it shows it on the label.
	public string text
	{
		get
		{
			if (mText == null) mText = label != null ? label.text : "";
			return mText;
		}
		set
		{
			mText = value ?? "";
			if (label != null) label.text = mText;
		}
	}

	// What Enter does: functionName(text) to eventReceiver (this object when none), then the
	// field lets go of the keyboard.
	public void Submit()
	{
		GameObject target = eventReceiver != null ? eventReceiver : gameObject;
		if (!string.IsNullOrEmpty(functionName))
			target.SendMessage(functionName, text, SendMessageOptions.DontRequireReceiver);
		selected = false;
	}
}
