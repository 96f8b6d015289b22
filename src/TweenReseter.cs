/*
 * Restarts the object's scale and alpha tweens from their start each time it is enabled. Both
 * components are looked up once in Awake, and either may be absent.
 */
using UnityEngine;

[System.Serializable]
public class TweenReseter : MonoBehaviour
{
	private TweenScale myTweenScale;
	private TweenAlpha myTweenAlpha;
	
	public virtual void Awake()
	{
		myTweenScale = (TweenScale)GetComponent(typeof(TweenScale));
		myTweenAlpha = (TweenAlpha)GetComponent(typeof(TweenAlpha));
	}

	public virtual void OnEnable()
	{
		if(myTweenScale)
		{
			myTweenScale.Reset();
			myTweenScale.Play(true);
		}
		
		if(myTweenAlpha)
		{
			myTweenAlpha.Reset();
			myTweenAlpha.Play(true);
		}
	}
}
