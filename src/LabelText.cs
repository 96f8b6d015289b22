/*
 * Copies the global loading text into this object's UILabel once in Awake, so later changes to
 * that text aren't shown.
 */
using UnityEngine;

public class LabelText : MonoBehaviour {

	public void Awake () {
		((UILabel) GetComponent(typeof(UILabel))).text = GlobalData.loadingText;
	}
}
