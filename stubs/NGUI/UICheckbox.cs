// Stand-in for the NGUI interface kit (UICheckbox): a check box, or a radio button when radioButtonRoot is set.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public Transform radioButtonRoot;

	[SerializeField] bool mChecked;

	// Checking a radio button unchecks the other check boxes under its root.
	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			mChecked = value;
			if (value && radioButtonRoot != null)
			{
				foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
					if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.isChecked = false;
			}
		}
	}

	// A click toggles; a checked radio button stays checked.
	public void OnClick()
	{
		if (!enabled) return;
		if (radioButtonRoot != null && mChecked) return;
		isChecked = !mChecked;
	}
}
