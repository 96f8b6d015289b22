/*
 * Drives a first-person style camera that follows the transform pos and turns with the mouse.
 * OnEnable records the starting yaw and pitch, the yaw and pitch limits around them and the
 * original field of view. Each LateUpdate then reads mouse deltas, optionally averages them, and
 * adds them to the target angles before clamping. It then adds optional head-bob noise, eases the
 * field of view, and moves and rotates the camera toward pos plus an offset. OnEnable must run
 * before LateUpdate, because the limits and FOV are only set there.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class fixedCamera :  MonoBehaviour {
		/// <summary>
		/// Recent raw mouse deltas, newest last; LateUpdate uses them for a weighted average.
		/// </summary>
		private List<Vector2> m_MouseSmoothBuffer = new List<Vector2>();
	private int MouseSmoothSteps = 10;
	private float MouseSmoothWeight = 0.5f;
	private Vector2 m_MouseMove;
	  public bool readInput=true;
	  public bool noSmooth;
	  public Vector3 rotShift= Vector3.zero;
	  public Transform pos;
	  private float xtargetRotation;
	  private float ytargetRotation;
	  public float xSensitivity=8;
	  public float ySensitivity=8;
	  public int smoothing=2;
	  private float srX;
	  private float srY;
	  private float orgFOV;
	  private float targetFOV;
	  public Vector2 maxYdeg= new Vector2(-60, 60);
	  public Vector2 maxXdeg= new Vector2(-360, 360);
	  private Vector2 maxXdegCalc;
	  private Vector2 maxYdegCalc;
	  public Vector3 camShift;
	  public virtual  void InstantPosition () {
	}
	  public virtual  void OnEnable () {
		// Yaw comes from pos's euler y and pitch from its euler x, each shifted by rotShift, so
		// the limits below are relative to where the camera starts.
		srX = pos.rotation.eulerAngles.y + rotShift.y;		
		srY = pos.rotation.eulerAngles.x + rotShift.x;
		xtargetRotation=srX;	
		ytargetRotation=srY;
		// Example: starting yaw 90 with maxXdeg (-360, 360) gives (-270, 450), clamped to (-270,
		// 360).
		maxXdegCalc= new Vector2(Mathf.Clamp(srX+maxXdeg.x, -360, 360), Mathf.Clamp(srX+maxXdeg.y, -360, 360));
		maxYdegCalc= new Vector2(Mathf.Clamp(srY+maxYdeg.x, -360, 360), Mathf.Clamp(srY+maxYdeg.y, -360, 360));
		orgFOV=camera.fieldOfView;
		if (targetFOV==0) targetFOV=orgFOV;
	}
	  public virtual  float ClampAngle (float angle, float min, float max) {
		// Wraps only once, so 370 becomes 10 before the range clamp, but 730 stays above 360 and
		// is then clamped to max.
		if ((angle < -360)) angle = angle + 360;
		if ((angle > 360)) angle = angle - 360;
		return Mathf.Clamp(angle, min, max);
	}
	  public virtual  void Zoom (bool  boo) {
		if (boo) targetFOV=40; else targetFOV=orgFOV;
	}
	  public virtual  void SetFOV (float val) {
		targetFOV=val;
	}
	  public virtual  void LateUpdate () {
		if ((pos) == null) return;
		camera.nearClipPlane=0.1f;
		
		
		if (readInput){
				// GameSettings.invertMouse flips the vertical delta's sign before it is stored or
				// smoothed.
				m_MouseMove.y =Input.GetAxisRaw("Mouse Y")*(( !GameSettings.invertMouse ) ? 1 : (-1));
				m_MouseMove.x =Input.GetAxisRaw("Mouse X");
		}else{
			m_MouseMove.y=0;
			m_MouseMove.x=0;
		}
		Vector2 movementOutput = Vector2.zero;
			if (readInput){
				while (m_MouseSmoothBuffer.Count > MouseSmoothSteps) m_MouseSmoothBuffer.RemoveAt(0);			
				m_MouseSmoothBuffer.Add(m_MouseMove);
							
				float currentWeight=1;
				Vector2 sum=Vector2.zero;
				float sumWeight=0;
				// Walks from newest toward oldest and stops before index 0. Each older entry's
				// weight is scaled by MouseSmoothWeight / (deltaTime*60); at 60 fps that is 0.5.
				// Example: newest (2,0) and previous (0,0) give weights 1 and 0.5, so (2,0)/1.5 =
				// (1.33,0).
				for (int i=m_MouseSmoothBuffer.Count - 1; i>0; i--)
				{
					sum += m_MouseSmoothBuffer[i] * (currentWeight);
					sumWeight += 1.0f * (currentWeight);
					currentWeight *= MouseSmoothWeight / ((Time.deltaTime)*60);
				}			
				sumWeight=Mathf.Max(1, sumWeight);
				movementOutput=sum/sumWeight;
			}
		
		
		// Only with mouseSmooth does the averaged output drive the angles; otherwise the raw delta
		// of this frame is used.
		if (GameSettings.mouseSmooth) {
			xtargetRotation+=movementOutput.x*GameSettings.mouseSens*.4f;
			ytargetRotation+=(-movementOutput.y)*GameSettings.mouseSens*.4f;
		} else {
			xtargetRotation+=m_MouseMove.x*GameSettings.mouseSens*.4f;
			ytargetRotation+=(-m_MouseMove.y)*GameSettings.mouseSens*.4f;
		}
		xtargetRotation=ClampAngle(xtargetRotation, maxXdegCalc.x, maxXdegCalc.y);
		ytargetRotation=ClampAngle(ytargetRotation, maxYdegCalc.x, maxYdegCalc.y);		
		
		// The noise's y and z are swapped below: z drives pitch and y drives roll.
		Vector3 shaker=  Vector3.Scale(HelpClass.Noise(0.1f), new Vector3(1,1,1));		
		if (!GameSettings.headBob) shaker=Vector3.zero;		
		// While zoomed in below the original FOV, head-bob is cut to a fifth.
		if (targetFOV<orgFOV) shaker*=.2f;
		
		
		
		float xshake=shaker.x;
		float yshake=shaker.z;
		float zshake=shaker.y;
		
		
		srX=xtargetRotation;
		srY=ytargetRotation;
		
		
		
		camera.fieldOfView=Mathf.Lerp(camera.fieldOfView, targetFOV, Time.deltaTime*10);
		
		// camShift is rotated by pos's rotation combined with rotShift, so the offset turns with
		// the followed object.
		Vector3 ByShift=(pos.rotation * Quaternion.Euler(rotShift))*camShift;
		if (!noSmooth) transform.position = Vector3.Lerp(transform.position,  pos.position+ByShift, Time.deltaTime*5); else transform.position=pos.position+ByShift;
		// With mouseSmooth, rotation eases toward the target at Time.deltaTime*15 per frame;
		// without it, rotation snaps.
		if (GameSettings.mouseSmooth) transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(srY+yshake, srX+xshake, zshake), Time.deltaTime*15);
		else transform.rotation = Quaternion.Euler(srY+yshake, srX+xshake, zshake);
	}
	public virtual void Main(){}
}
