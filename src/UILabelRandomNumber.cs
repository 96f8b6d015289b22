/*
 * Every interVal seconds, writes a random number in min..max to the label as 00.0, so 7.26 shows
 * as 07.3.
 */
using UnityEngine;

[System.Serializable]
public class UILabelRandomNumber : MonoBehaviour
{
	public UILabel label;
	public float min;
	public float max;
	public float interVal;
	
	private float val;
	
	public virtual void Update()
	{
		val += Time.deltaTime;
		
		if(val > interVal)
		{
			label.text = Random.Range(min, max).ToString("00.0");
			val = 0;
		}
	}
}
