using UnityEngine;

public partial class DriveCameraChange
{
	/// <summary>
	/// Finds the two camera modes on this camera (chase: SmoothFollow, cockpit: CamFixTo) and its
	/// SSAO, and starts in the chase mode; SSAO follows GameSettings.ssao.
	/// </summary>
	public virtual void Init()
	{
		mode1 = (SmoothFollow)GetComponent(typeof(SmoothFollow));
		mode2 = (CamFixTo)GetComponent(typeof(CamFixTo));
		ssao = (SSAOPro)GetComponent(typeof(SSAOPro));
		mode1.enabled = true;
		mode2.enabled = false;
		currentMode = false;
		if (ssao) ssao.enabled = GameSettings.ssao;
	}
}
