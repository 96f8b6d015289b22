// Stand-in for the NGUI interface kit (UISlider): a 0..1 value, optionally in steps.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public Transform foreground;
	public int numberOfSteps = 0;

	[SerializeField] float rawValue = 1f;

	// With numberOfSteps > 1 the value snaps to (steps-1) equal parts, e.g. 10 steps: 0, 1/9 ... 1.
	public float sliderValue
	{
		get { return Step(rawValue); }
		set { rawValue = Mathf.Clamp01(value); }
	}

	float Step(float v)
	{
		if (numberOfSteps > 1) return Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
		return v;
	}
}
