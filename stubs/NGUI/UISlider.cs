// Stand-in for the NGUI interface kit (UISlider): a 0..1 value, optionally in steps; a change is sent to the receiver.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public Transform foreground;
	public int numberOfSteps = 0;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	[SerializeField] float rawValue = 1f;

	// With numberOfSteps > 1 the value snaps to (steps-1) equal parts, e.g. 10 steps: 0, 1/9 ... 1.
	// A change sends functionName(value) to eventReceiver.
	public float sliderValue
	{
		get { return Step(rawValue); }
		set
		{
			float before = Step(rawValue);
			rawValue = Mathf.Clamp01(value);
			float now = Step(rawValue);
			if (now != before && eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, now, SendMessageOptions.DontRequireReceiver);
		}
	}

	float Step(float v)
	{
		if (numberOfSteps > 1) return Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
		return v;
	}
}
