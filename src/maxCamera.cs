/*
 * Orbits the camera around a point at a distance the player can zoom. Init reads the camera's
 * starting yaw and pitch from its axes. Each LateUpdate then turns those angles with the movement
 * keys, eases the rotation and zoom distance, and smooth-damps the camera to a spot behind the
 * orbit point. ChangeTarget moves the orbit point to an object's world-bounds centre and takes the
 * camera's current distance to it as the new zoom. Zoom input calls GameScript.Get().SaveZoom(),
 * and GetDistance and SetDistance expose the zoom to other code.
 */
using UnityEngine;

[System.Serializable]
public class maxCamera :  MonoBehaviour {
		/// <summary>
		/// Only ever true here, so LateUpdate orbits targetVector rather than target.position.
		/// </summary>
		private bool vectorMode=true;
	public bool block;
	    public Transform target;
	    public Vector3 targetVector;
	    public Vector3 offsetMovement;
	    public Vector3 targetOffset;
	    public float distance= 5;
	    public float maxDistance= 1;
	    public float minDistance= 0.25f;
	    public float xSpeed= 200;
	    public float ySpeed= 200;
	    public int yMinLimit= -80;
	    public int yMaxLimit= 80;
	    public  float panSpeed= 0.3f;
	    public  float lerpTime= 10;
	    private float xDeg;
	    private float yDeg;
	    private float currentDistance;
	    public  float desiredDistance;
	    private Quaternion currentRotation;
	    private Quaternion desiredRotation;
	    private Quaternion rotation;
	    private Vector3 position;
	    private float orgFOV;
	    private float targetFOV;
		private bool LookFromDown;
	
	
	
	    private Vector3 dampVector=Vector3.zero;
	    private float camSpeed;
	    private bool hasCenter;
	    public virtual  void OnEnable (){
	        Init();
	    }
	
	    public virtual  float GetDistance (){
	        return desiredDistance;
	    }
	
		
		public virtual  void SetDistance (float zoom){
			      desiredDistance=zoom;
			  }
			  public virtual  void SetMaxDistance (){
			      desiredDistance=maxDistance;
			  }
			  public virtual  void Zoom (bool  boo){
			      if (boo) targetFOV=40; else targetFOV=orgFOV;
			  }
		


public virtual  void Init (){
	camera.nearClipPlane=0.05f;
	// Assumes Camera.main carries an SSAOPro component; its Bias is set only when that component
	// is enabled.
	SSAOPro ssao=(SSAOPro)Camera.main.GetComponent(typeof(SSAOPro));
	if (ssao.enabled) ssao.Bias=0.6f;
	
    // The eased distance starts at distance but heads toward maxDistance. With defaults 5 and 1,
    // the camera slides in from 5 to 1.
    currentDistance=distance;
    desiredDistance=maxDistance;
    position = transform.position; 
    rotation = transform.rotation;
    currentRotation = transform.rotation;
    desiredRotation = transform.rotation;
    // Vector3.Angle is never negative, so the signs are taken from where forward points. Looking
    // upward negates pitch, and looking toward negative world x negates yaw.
    xDeg=Vector3.Angle(Vector3.right, transform.right);
    yDeg=Vector3.Angle(Vector3.up, transform.up); 
    if (Vector3.Dot(Vector3.up, transform.forward)>0)  LookFromDown=true; else LookFromDown=false; 
		bool lookFromRight;
		if (Vector3.Dot(Vector3.right, transform.forward)>0)  lookFromRight=true; else lookFromRight=false; 
    
	if (LookFromDown) yDeg=-yDeg;
	if (!lookFromRight) xDeg=-xDeg;

    orgFOV=camera.fieldOfView;
    targetFOV=orgFOV;

}

    public virtual  void LateUpdate (){
	
	        if (!block) {
		            float x=Input.GetAxis("Horizontal");
		            float y=Input.GetAxis("Vertical");
		            // With azertyKey, the alternate axes replace the ones just read.
		            if (GameSettings.azertyKey){
			                x=Input.GetAxis("Horizontal2");
			                y=Input.GetAxis("Vertical2");
		            }
		            xDeg+=(-x)*xSpeed*(GameSettings.keySens*0.1f)*Time.deltaTime;
		            if (!GameSettings.invertMouse) yDeg+=y*ySpeed*(GameSettings.keySens*0.1f)*Time.deltaTime; else yDeg+=(-y)*ySpeed*(GameSettings.keySens*0.1f)*Time.deltaTime;
				 }
				// When Init found the camera looking up, the pitch range is mirrored. With the
				// defaults -80 and 80, both ranges are the same.
				if (LookFromDown) yDeg=ClampAngle(yDeg, -yMaxLimit, (-yMinLimit)); else yDeg=ClampAngle(yDeg , yMinLimit, yMaxLimit);
				
	        desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);		
	        // Easing starts from the real current rotation each frame, covering a
	        // Time.deltaTime*10 share of the gap.
	        currentRotation = transform.rotation;
		
	        rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime*10.0f);
	        transform.rotation = rotation;
	
	if (!block) {
		bool anyKey=false;
		
			// Scroll is read twice, once to mark that zoom input happened and once to change the
			// distance.
			if (Input.GetAxis("Mouse ScrollWheel")!=0) anyKey=true;
			desiredDistance-=Input.GetAxis("Mouse ScrollWheel")*Time.deltaTime * (GameSettings.mouseSens*10);
			
			if (!GameSettings.azertyKey){
				if (Input.GetKey(KeyCode.Q)){
						desiredDistance-=Time.deltaTime * (GameSettings.mouseSens*0.75f);
						anyKey=true;
				}
				if (Input.GetKey(KeyCode.E)){
						desiredDistance+=Time.deltaTime * (GameSettings.mouseSens*0.75f);
						anyKey=true;
				}
			}else{
				if (Input.GetKey(KeyCode.A)){
						desiredDistance-=Time.deltaTime * (GameSettings.mouseSens*0.75f);
						anyKey=true;
				}
				if (Input.GetKey(KeyCode.E)){
						desiredDistance+=Time.deltaTime * (GameSettings.mouseSens*0.75f);
						anyKey=true;
				}				
			}
			
			// Runs only on frames with scroll or zoom-key input.
			if (anyKey) GameScript.Get().SaveZoom();
		
	}
	
	        // This also brings distances set by SetDistance or ChangeTarget into range on the next
	        // frame.
	        desiredDistance=Mathf.Clamp(desiredDistance, minDistance, maxDistance);
	        currentDistance=Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime*5);
		
	        // Backs off from the orbit point along the camera's view direction by currentDistance.
	        if (vectorMode) position = (targetVector) - (rotation*new Vector3(0.0f, 0.0f, currentDistance)); else
	        	{		
				if  (hasCenter)  position = target.renderer.bounds.center- (rotation*new Vector3(0.0f, 0.0f, currentDistance));
				else			position = target.position- (rotation*new Vector3(0.0f, 0.0f, currentDistance));
			}
		
		
		camera.fieldOfView=Mathf.Lerp(camera.fieldOfView, targetFOV, Time.deltaTime*10);
		// Keeps the target position at least 0.05 above world y 0.
		if (position.y<0.05f) position.y=0.05f;
		// dampVector carries SmoothDamp's velocity between frames, so it must persist as a field.
		transform.position = Vector3.SmoothDamp(transform.position, position, ref dampVector, 0.15f);
	}
	    	
    public virtual  void ChangeTarget (Transform t){
	        target=t;
		// Uses the object's world-bounds centre, not its pivot. desiredDistance becomes the
		// camera's present distance to that centre, so the zoom starts unchanged until clamping
		// applies.
		Vector3 wc=OrbCreationExtensions.GameObjectExtensions.GetWorldBounds(t.gameObject).center;
	        if (vectorMode) targetVector=wc;
	        float dis=Vector3.Distance(wc, transform.position); 
	        desiredDistance=dis;
	    }
		
	
	public virtual  float ClampAngle (float angle, float min, float max){
		// Wraps only once, like fixedCamera.ClampAngle, then clamps to [min, max].
		if ((angle < -360)) angle=angle+360;
		if ((angle > 360)) angle=angle-360;
		return Mathf.Clamp(angle, min, max);
	}
	public virtual void Main(){}
}
