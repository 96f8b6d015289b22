// Stand-in for CameraFade (screen fade on a camera): the overlay colour moves to the target over game time; nothing is drawn.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	Color mColor = new Color(0f, 0f, 0f, 0f);
	Color mFrom, mTarget;
	float mDuration, mTime;
	bool mFading;

	// True once the last fade has reached its colour (and before any fade).
	public bool FadeComplete { get { return !mFading; } }

	public void SetScreenOverlayColor(Color color)
	{
		mColor = color;
	}

	public void StartFade(Color target, float duration)
	{
		mFrom = mColor;
		mTarget = target;
		mDuration = duration;
		mTime = 0f;
		mFading = true;
		if (duration <= 0f) { mColor = target; mFading = false; }
	}

	void Update()
	{
		if (!mFading) return;
		mTime += Time.deltaTime;
		float p = Mathf.Clamp01(mTime / mDuration);
		mColor = Color.Lerp(mFrom, mTarget, p);
		if (p >= 1f) mFading = false;
	}
}
