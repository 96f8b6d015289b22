using UnityEngine;

public partial class SetCameraQuality
{
	/// <summary>
	/// Turns the camera's effects on or off from the settings: SSAO (GameSettings.ssao) and depth of
	/// field (GameSettings.dof). An effect the camera lacks is skipped. Also sent by
	/// GameSettings.SetSettingsGFX after the video settings change.
	/// </summary>
	public virtual void ApplyCameraQuality()
	{
		SSAOPro ssao = (SSAOPro)GetComponent(typeof(SSAOPro));
		if (ssao) ssao.enabled = GameSettings.ssao;
		DepthOfField34 dof = (DepthOfField34)GetComponent(typeof(DepthOfField34));
		if (dof) dof.enabled = GameSettings.dof;
		DepthOfFieldScatter dofScatter = (DepthOfFieldScatter)GetComponent(typeof(DepthOfFieldScatter));
		if (dofScatter) dofScatter.enabled = GameSettings.dof;
	}
}
