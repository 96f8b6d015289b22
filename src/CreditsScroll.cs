/*
 * Scrolls credits upward. Enabling resets y to startY and restarts the delay; after startDelay
 * seconds, each frame adds speed × deltaTime to y, clamped to 0..maxY.
 */
using UnityEngine;

[System.Serializable]
public class CreditsScroll : MonoBehaviour
{
	public int startY;
	public int maxY;
	public float speed = 1f;
	public float startDelay = 1f;
	float delay;
	
	public virtual void OnEnable() 
	{
		delay = startDelay;
		
		int num;
		Vector3 tmp;
		tmp = transform.localPosition;
		tmp.y = num = startY;
		transform.localPosition = tmp;
		
	}
	
	public virtual void Update() 
	{
		if(gameObject.active)
		{
			if(delay > 0)
				delay -= Time.deltaTime;
			
			if(delay <= 0)
			{
				float f;
				Vector3 tmp;
				tmp = transform.localPosition;
				// At speed 30 and 60 frames per second this moves 0.5 units a frame.
				tmp.y = f = transform.localPosition.y + (speed*Time.deltaTime);
				transform.localPosition = tmp;
				if(transform.localPosition.y > maxY)
				{
					int num2;
					Vector3 tmp2;
					tmp2 = transform.localPosition;
					tmp2.y = num2 = maxY;
					transform.localPosition = tmp2;
				}
				if(transform.localPosition.y < 0)
				{
					int num3;
					Vector3 tmp3;
					tmp3 = transform.localPosition;
					tmp3.y = num3 = 0;
					transform.localPosition = tmp3;
				}
			}
		}
	}
}
