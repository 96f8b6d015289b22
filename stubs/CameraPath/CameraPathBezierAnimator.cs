// Stand-in for CameraPathBezierAnimator (camera path animation): a run of pathTime seconds of game time; the camera is not moved.
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
	public float pathTime = 10f;

	float mTime;
	bool mPlaying;

	// True from Play until pathTime has passed or Stop.
	public bool playing { get { return mPlaying; } }

	public void Play()
	{
		mTime = 0f;
		mPlaying = true;
	}

	public void Stop()
	{
		mPlaying = false;
	}

	void Update()
	{
		if (!mPlaying) return;
		mTime += Time.deltaTime;
		if (mTime >= pathTime) mPlaying = false;
	}
}
