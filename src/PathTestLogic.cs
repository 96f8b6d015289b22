/*
 * Runs a scripted diagnostic drive-through where the player throttles the car along X to four
 * stops and the brake and suspension readings are revealed on UI sliders. Init saves the camera
 * near plane and the car's start position, looks up the UI under "DiagScreen", gets the condition
 * values from carLoader and starts RunCoroutine. The coroutine moves through the steps by waiting
 * on pos, brakeInput and brakeTime, and it switches canControl, brakeTest, suspTest and phase.
 * Update reads input each frame, moves and bobs the car, and eases the sliders toward the pair of
 * values that phase selects. At the end it restores the near plane, marks the test completed and
 * hands over to GameScript.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PathTestLogic : MonoBehaviour {

	public CarLoader carLoader;
	
	GameObject car;
	/// <summary>
	/// Update does nothing until Init sets this; it is cleared before carLoader is nulled so Update
	/// stops using the car.
	/// </summary>
	bool inited;
	
	/// <summary>
	/// Distance driven along X from orgPos, kept in 0..15 by Update; the coroutine's stops are at
	/// 2.8, 5.55, 9.9 and 12.6.
	/// </summary>
	public float pos;
	
	/// <summary>
	/// Root position taken in Init: X is offset by pos, Y is the rest height that the bob, dip and
	/// return are measured from.
	/// </summary>
	Vector3 orgPos;
	
	//UI
	UISlider BDiffBar,BLeftBar,BRightBar,SDiffBar,SLeftBar,SRightBar;
	UILabel BDiffVal,BLeftVal,BRightVal,SDiffVal,SLeftVal,SRightVal;
	UILabel Command;
	UITexture WheelsFront,WheelsRear;
	
	bool suspTest;
	bool brakeTest;
	
	
	float yVelocity;
	
	/// <summary>
	/// x,y are shown in phase 1 and z,w in phase 2; Update displays each pair with its absolute
	/// difference.
	/// </summary>
	public Vector4 conditionBrakes;
	public Vector4 conditionSusp;
	
	/// <summary>
	/// Slider targets: x left bar, y right bar, z difference bar; the bars ease toward these rather
	/// than jumping.
	/// </summary>
	public Vector3 showBrakes;
	public Vector3 showSusp;
	
	/// <summary>
	/// 0 shows no readings; 1 to 4 choose which condition pair Update copies into showBrakes or
	/// showSusp.
	/// </summary>
	public int phase;
	
	
	public float throttleInput;
	
	public float brakeInput;
	/// <summary>
	/// Seconds the brake has been held fully down without a break; the coroutine's brake steps end
	/// when it reaches 2.
	/// </summary>
	public float brakeTime;
	/// <summary>
	/// Throttle moves the car only while true, and only then does throttle cancel a running test.
	/// </summary>
	public bool canControl;
	
	public AudioSource brakeSfx;
	public AudioSource brakeRollSfx;
	public AudioSource suspSfx;
	public AudioSource engine;
	
	float backupNearPlane;
	
	public virtual void Init (){
		pos = 0;
		
		// Saved so the original value can be restored when the test finishes.
		backupNearPlane=Camera.main.nearClipPlane;
		Camera.main.nearClipPlane=0.1f;   //because of tire side
		
		orgPos = carLoader.GetRoot().transform.position;
		
		engine.clip=Resources.Load(carLoader.GetEngineSoundPrefix()+"_off") as AudioClip;
		
		showBrakes=Vector3.zero;
		showSusp=Vector3.zero;
		
		//find UI elements
		GameObject pathTestUI = GameObject.Find("DiagScreen");
		
		BDiffBar=pathTestUI.transform.FindChild("RightPanel/_BDiffBar").GetComponent(typeof(UISlider)) as UISlider;
		BLeftBar=pathTestUI.transform.FindChild("RightPanel/_BLeftBar").GetComponent(typeof(UISlider)) as UISlider;
		BRightBar=pathTestUI.transform.FindChild("RightPanel/_BRightBar").GetComponent(typeof(UISlider)) as UISlider;
		
		BDiffVal=pathTestUI.transform.FindChild("RightPanel/_BDiffVal").GetComponent(typeof(UILabel)) as UILabel;
		BLeftVal=pathTestUI.transform.FindChild("RightPanel/_BLeftVal").GetComponent(typeof(UILabel)) as UILabel;
		BRightVal=pathTestUI.transform.FindChild("RightPanel/_BRightVal").GetComponent(typeof(UILabel)) as UILabel;
		
		
		SDiffBar=pathTestUI.transform.FindChild("RightPanel/_SDiffBar").GetComponent(typeof(UISlider)) as UISlider;
		SLeftBar=pathTestUI.transform.FindChild("RightPanel/_SLeftBar").GetComponent(typeof(UISlider)) as UISlider;
		SRightBar=pathTestUI.transform.FindChild("RightPanel/_SRightBar").GetComponent(typeof(UISlider)) as UISlider;
		
		SDiffVal=pathTestUI.transform.FindChild("RightPanel/_SDiffVal").GetComponent(typeof(UILabel)) as UILabel;
		SLeftVal=pathTestUI.transform.FindChild("RightPanel/_SLeftVal").GetComponent(typeof(UILabel)) as UILabel;
		SRightVal=pathTestUI.transform.FindChild("RightPanel/_SRightVal").GetComponent(typeof(UILabel)) as UILabel;
		
		Command=pathTestUI.transform.FindChild("LeftPanel/_Command").GetComponent(typeof(UILabel)) as UILabel;
		
		WheelsFront=pathTestUI.transform.FindChild("LeftPanel/WheelsFront").GetComponent(typeof(UITexture)) as UITexture;
		WheelsRear=pathTestUI.transform.FindChild("LeftPanel/WheelsRear").GetComponent(typeof(UITexture)) as UITexture;
		
		
		// Needs the slider lookups above to be done first; both calls also set phase to 0.
		ResetBValues();
		ResetSValues();
		
		conditionBrakes = carLoader.CalcBrakeValues();
		conditionSusp = carLoader.CalcSuspValues();
		
		inited=true;
		
		
		phase=0;
		// Started after inited is set, so Update is already driving the car when the first wait
		// loop runs.
		StartCoroutine(RunCoroutine());
	}
	
	/// <summary>
	/// Sets phase to 0 and snaps the bars to zero; called again at the second brake stop so its
	/// readings start from zero instead of easing down from the previous values.
	/// </summary>
	public virtual void ResetBValues(){
		phase=0;
		showBrakes=Vector3.zero;
		BDiffBar.sliderValue=0;
		BLeftBar.sliderValue=0;
		BRightBar.sliderValue=0;
	}
	
	public virtual void ResetSValues(){
		phase=0;
		showSusp=Vector3.zero;
		SDiffBar.sliderValue=0;
		SLeftBar.sliderValue=0;
		SRightBar.sliderValue=0;
	}
	
	public virtual IEnumerator RunCoroutine(){
		
		Command.text=Localization.instance.Get("DiagCommand1");
		
		canControl=true;
		
		// Polled once per frame; the car only gets here because canControl lets throttle advance
		// pos.
		while(!HelpClass.InRange(pos,2.800f, 0.250f)){
			//wait until car in position
			yield return null;
		}
		WheelsFront.color=Color.green;
		
		//brake
		brakeSfx.Play();
		brakeTest=true;
		canControl=false;
		
		yield return new WaitForSeconds (1);
		brakeRollSfx.Play();
		
		yield return new WaitForSeconds (1);
		
		// The brake must first be released fully; otherwise a brake held since arrival would
		// already count toward brakeTime.
		while(brakeInput==1){
			//wait until brake up
			yield return null;
		}
		
		Command.text=Localization.instance.Get("DiagCommand2");
		
		// brakeTime grows in Update only while brakeInput is exactly 1, so this needs a full brake
		// held for 2 seconds.
		while(brakeTime<2){
			//wait until test end
			yield return null;
		}
		
		phase=1;
		
		yield return new WaitForSeconds (2);
		
		WheelsFront.color=Color.red;
		
		brakeRollSfx.Stop();
		// Resets the pitch that Update lerps, so the next brake step ramps up from 0.
		brakeRollSfx.pitch=0;
		brakeTest=false;
		// Lets the car drive again; the first throttle input in Update also clears brakeTest.
		canControl=true;
		
		Command.text=Localization.instance.Get("DiagCommand3");

		while(!HelpClass.InRange(pos,5.550f, 0.250f)){
			//wait until car in position
			yield return null;
		}
		WheelsRear.color=Color.green;
		
		//brake
		brakeSfx.Play();
		brakeTest=true;
		canControl=false;
		
		yield return new WaitForSeconds (1);
		brakeRollSfx.Play();
		
		ResetBValues();
		
		yield return new WaitForSeconds (1);
		
		while(brakeInput==1){
			//wait until brake up
			yield return null;
		}
		
		Command.text=Localization.instance.Get("DiagCommand4");
		
		while(brakeTime<2){
			//wait until test end
			yield return null;
		}
		
		
		phase=2;
		yield return new WaitForSeconds (2);
		
		WheelsRear.color=Color.red;
		
		brakeRollSfx.Stop();
		brakeTest=false;
		canControl=true;
		
		Command.text=Localization.instance.Get("DiagCommand5");
		
		while(!HelpClass.InRange(pos,9.900f, 0.250f)){
			//wait until car in position
			yield return null;
		}
		
		// The suspension stops wait for no input, only fixed delays of 1 s, then 5 s, then 1 s.
		canControl=false;
		
		WheelsFront.color=Color.green;
		
		//brake
		brakeSfx.Play();
		
		yield return new WaitForSeconds (1);
		
		suspSfx.Play();
		suspTest=true;
		
		Command.text=Localization.instance.Get("DiagCommand6");
		
		yield return new WaitForSeconds (5);
		
		phase=3;
		
		yield return new WaitForSeconds (1);
		
		WheelsFront.color=Color.red;
		
		canControl=true;
		suspTest=false;
		
		Command.text=Localization.instance.Get("DiagCommand7");
		
		while(!HelpClass.InRange(pos,12.600f, 0.250f)){
			//wait until car in position
			yield return null;
		}
		
		canControl=false;
		
		WheelsRear.color=Color.green;
		
		//brake
		brakeSfx.Play();
		
		yield return new WaitForSeconds (1);
		
		suspSfx.Play();
		suspTest=true;
		
		ResetSValues();
		
		Command.text=Localization.instance.Get("DiagCommand8");
		
		yield return new WaitForSeconds (5);
		
		phase=4;
		
		yield return new WaitForSeconds (1);
		
		WheelsRear.color=Color.red;
		
		
		// Stays false after the last stop, so the car can no longer be driven.
		canControl=false;
		suspTest=false;
		
		Command.text=Localization.instance.Get("DiagCommand9");
		
		GlobalData.completed_PathTest=true;
		
		
		
		yield return new WaitForSeconds (1);
		
		
		ScreenFader.Get().FadeToBlack(1);
		
		yield return new WaitForSeconds (1);
		
		inited=false;
		
		engine.Stop();
		
		Camera.main.nearClipPlane=backupNearPlane;
		carLoader=null;
		
		//next scene
		StartCoroutine(GameScript.Get().PathTestDone());
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		if(!inited) return;
		
		//audio
		if(!engine.isPlaying)engine.Play();
		engine.transform.position=carLoader.GetRoot().transform.position;
		engine.pitch=0.6f+throttleInput*0.1f;
		
		
		// Splits one axis in two: -0.4 gives brake 0.4 and throttle 0; 0.7 gives throttle 0.7 and
		// brake 0.
		brakeInput=-Mathf.Clamp(Input.GetAxis ("Vertical"),-1,0);
		throttleInput=Mathf.Clamp(Input.GetAxis ("Vertical"),0,1);
		
		// Replaces the values read from "Vertical" above.
		if(GameSettings.azertyKey){
			brakeInput=-Mathf.Clamp(Input.GetAxis ("Vertical2"),-1,0);
			throttleInput=Mathf.Clamp(Input.GetAxis ("Vertical2"),0,1);
		}
		
		if(brakeInput==1){
			brakeTime+=Time.deltaTime;
		}
		else{
			brakeTime=0;
		}
		
		if(throttleInput>0 && canControl){
			brakeTest=false;
			suspTest=false;
		}
		
		if(brakeTest){
			// Target pitch is 1 - brake*0.5: 0.5 at full brake, 1 when released.
			brakeRollSfx.pitch=Mathf.Lerp (brakeRollSfx.pitch,1-brakeInput*0.5f,Time.deltaTime);
		}
		
		pos=Mathf.Clamp(pos,0,15);
		
		if(phase==1){
			// Example: x=0.80, y=0.65 gives z=0.15, which the label shows as "15.0".
			showBrakes.z=Mathf.Abs (conditionBrakes.x-conditionBrakes.y);
			showBrakes.x=conditionBrakes.x;
			showBrakes.y=conditionBrakes.y;
		}
		if(phase==2){
			showBrakes.z=Mathf.Abs (conditionBrakes.z-conditionBrakes.w);
			showBrakes.x=conditionBrakes.z;
			showBrakes.y=conditionBrakes.w;
		}
		if(phase==3){
			showSusp.z=Mathf.Abs (conditionSusp.x-conditionSusp.y);
			showSusp.x=conditionSusp.x;
			showSusp.y=conditionSusp.y;
		}
		if(phase==4){
			showSusp.z=Mathf.Abs (conditionSusp.z-conditionSusp.w);
			showSusp.x=conditionSusp.z;
			showSusp.y=conditionSusp.w;
		}
		
		float speed=1;
		
		BDiffBar.sliderValue = HelpClass.FloatGoTo (BDiffBar.sliderValue,showBrakes.z,speed);
		BLeftBar.sliderValue = HelpClass.FloatGoTo (BLeftBar.sliderValue,showBrakes.x,speed);
		BRightBar.sliderValue = HelpClass.FloatGoTo (BRightBar.sliderValue,showBrakes.y,speed);
		
		SDiffBar.sliderValue = HelpClass.FloatGoTo (SDiffBar.sliderValue,showSusp.z,speed);
		SLeftBar.sliderValue = HelpClass.FloatGoTo (SLeftBar.sliderValue,showSusp.x,speed);
		SRightBar.sliderValue = HelpClass.FloatGoTo (SRightBar.sliderValue,showSusp.y,speed);
		
		// The bar value is shown as a percentage with one decimal, e.g. 0.153 shows as "15.3".
		BDiffVal.text=((float)(BDiffBar.sliderValue*100)).ToString("n1");
		BLeftVal.text=((float)(BLeftBar.sliderValue*100)).ToString("n1");
		BRightVal.text=((float)(BRightBar.sliderValue*100)).ToString("n1");
		
		SDiffVal.text=((float)(SDiffBar.sliderValue*100)).ToString("n1");
		SLeftVal.text=((float)(SLeftBar.sliderValue*100)).ToString("n1");
		SRightVal.text=((float)(SRightBar.sliderValue*100)).ToString("n1");
		
		
		
		// Returns after the UI step, so during a pause the bars keep easing but the car stays
		// still.
		if(GameScript.Get().pause) return;
		if(canControl)
		{
			// At full throttle pos grows by 1 unit per second, so the first stop at 2.8 takes
			// about 2.8 s.
			pos+=(1*throttleInput)*Time.deltaTime;
			
			var getX=orgPos.x+pos;
			var new_x = carLoader.GetRoot().transform.position;
			new_x.x = getX;
			carLoader.GetRoot().transform.position = new_x;
		}
		
		if(suspTest)
		{
			// PingPong(Time.time*10,1) goes 0..1..0 every 0.2 s; scaled by 0.01 the car bobs up to
			// 0.01 above rest.
			var getY=orgPos.y+Mathf.PingPong (Time.time*10,1)*0.01f;
			var new_y = carLoader.GetRoot().transform.position;
			new_y.y = getY;
			carLoader.GetRoot().transform.position = new_y;
		}
		else if(brakeTest){
			// While the brake test runs the car eases down to 0.05 below rest, with lerp factor
			// deltaTime*10.
			var getY1=Mathf.Lerp (carLoader.GetRoot().transform.position.y,orgPos.y-0.05f,Time.deltaTime*10);
			var new_y1 = carLoader.GetRoot().transform.position;
			new_y1.y = getY1;
			carLoader.GetRoot().transform.position = new_y1;
		}
		else{
			// With no test running the car eases back to its rest height.
			var getY2=Mathf.Lerp (carLoader.GetRoot().transform.position.y,orgPos.y,Time.deltaTime*10);
			var new_y2 = carLoader.GetRoot().transform.position;
			new_y2.y = getY2;
			carLoader.GetRoot().transform.position = new_y2;
		}
		
	}
}
