/*
 * Switches the garage between interaction modes (choosing parts, mounting, examining condition,
 * walking, sitting in a car or at the computer). After most switches it calls
 * UpdateGUIControlsInfo to show the matching panels, slide the mode highlight bar and dim tools
 * whose skills are still locked. It also saves and loads garage state through ES2 under a
 * per-profile folder, loads the scene's cars one after another, and runs coroutines that save,
 * fade to black and then load another scene. The orders, inventory and mount-selection popups call
 * SaveRestoreLastMode(true) when they open and SaveRestoreLastMode(false) when they close, so
 * opening and closing have to stay paired. Shared fields such as loadingScene, quitting and
 * selectedPartToMount let these coroutines guard against running twice or wait on the UI.
 */
using System.Collections;

using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class GameScript : MonoBehaviour
{
	/// <summary>
	/// Rebuilds the UI from the current mode, testing each mode with its own if rather than
	/// else-if. The parts bar tween is stopped first so a new MoveTo does not overlap one still
	/// running.
	/// </summary>
	public virtual void UpdateGUIControlsInfo()
	{
		// c1 (black) marks the selected mode button and c2 (light grey) marks the others, each
		// faded in over 0.4 s.
		Color c1 = Color.black;
		Color c2 = new Color(0.82f,0.82f,0.82f,1f);
		
		//narzędzia stolik
		iTween.Stop(gui_partsModeBar);
		
		if(mode==gameMode.PartSelect)
		{
			NGUITools.SetActive(gui_partsPanel,true);
			NGUITools.SetActive(gui_examineTools,false);
			iTween.MoveTo(gui_partsModeBar,iTween.Hash("y",gui_partsMode1.transform.position.y,"easeType","easeInOutQuad","time",0.3f));
			
			TweenColor.Begin(gui_partsMode1,0.4f,c1);
			TweenColor.Begin(gui_partsMode2,0.4f,c2);
			TweenColor.Begin(gui_partsMode3,0.4f,c2);
			
			//narzedzia stolika
			
			if(Get().GetSkillUnLocks(3))
			{
				foreach (UIWidget widget1 in gui_tableToolWidget)
				{
					Color color1 = widget1.color;
					color1.a = 1;
					widget1.color = color1;
				}
			}else
			{
				foreach (UIWidget widget1 in gui_tableToolWidget)
				{
					Color color1 = widget1.color;
					color1.a = 0.3f;
					widget1.color = color1;
				}
			}
		}
		
		if(mode==gameMode.PartSelectMount)
		{
			
			NGUITools.SetActive(gui_partsPanel,true);
			NGUITools.SetActive(gui_examineTools,false);
			iTween.MoveTo(gui_partsModeBar,iTween.Hash("y",gui_partsMode2.transform.position.y,"easeType","easeInOutQuad","time",0.3f));
			
			
			TweenColor.Begin(gui_partsMode1,0.4f,c2);
			TweenColor.Begin(gui_partsMode2,0.4f,c1);
			TweenColor.Begin(gui_partsMode3,0.4f,c2);
			
			
		}
		
		if(mode==gameMode.ExamineCondition)
		{
			
			NGUITools.SetActive(gui_partsPanel,true);
			
			iTween.MoveTo(gui_partsModeBar,iTween.Hash("y",gui_partsMode3.transform.position.y,"easeType","easeInOutQuad","time",0.3f));
			
			TweenColor.Begin(gui_partsMode1,0.4f,c2);
			TweenColor.Begin(gui_partsMode2,0.4f,c2);
			TweenColor.Begin(gui_partsMode3,0.4f,c1);
			
			
			
			NGUITools.SetActive(gui_examineTools,true);
			
			// Skills 20, 21 and 22 each gate one group of examine-tool widgets, using the same 1 /
			// 0.3 alpha rule.
			if(Get().GetSkillUnLocks(20))
			{
				foreach (UIWidget widget2 in gui_examineToolsWidget1)
				{
					Color color2 = widget2.color;
					color2.a=1;
					widget2.color = color2;
				}
			}else
			{
				foreach (UIWidget widget2 in gui_examineToolsWidget1)
				{
					Color color2 = widget2.color;
					color2.a=0.3f;
					widget2.color = color2;
				}
			}
			
			if(Get().GetSkillUnLocks(21))
			{
				foreach (UIWidget widget3 in gui_examineToolsWidget2)
				{
					Color color3 = widget3.color;
					color3.a=1;
					widget3.color = color3;
				}
			}else
			{
				foreach (UIWidget widget3 in gui_examineToolsWidget2)
				{
					Color color3 = widget3.color;
					color3.a=0.3f;
					widget3.color = color3;
				}
			}
			
			if(Get().GetSkillUnLocks(22))
			{
				foreach (UIWidget widget4 in gui_examineToolsWidget3)
				{
					Color color4 = widget4.color;
					color4.a=1;
					widget4.color = color4;
				}
			}else
			{
				foreach (UIWidget widget4 in gui_examineToolsWidget3)
				{
					Color color4 = widget4.color;
					color4.a=0.3f;
					widget4.color = color4;
				}
			}
			
		}
		
		
		// IOMouseOverCarLoader is tested through Unity's object-to-bool conversion, so it counts
		// as true only while a car is under the mouse. The garage panel shows only in Garage mode
		// with no car targeted. Every other case falls to the else and hides it.
		if(mode==gameMode.Garage && !IOMouseOverCarLoader)
		{
			NGUITools.SetActive(gui_garagePanel,true);
			
			//narzedzia stolika
				
			if(Get().GetSkillUnLocks(3))
			{
				foreach (UIWidget widget5 in gui_tableToolWidget)
				{
					Color color5 = widget5.color;
					color5.a = 1;
					widget5.color = color5;
				}
			}else
			{
				foreach (UIWidget widget5 in gui_tableToolWidget)
				{
					Color color5 = widget5.color;
					color5.a = 0.3f;
					widget5.color = color5;
				}
			}
		}else NGUITools.SetActive(gui_garagePanel,false);
		
		// Example: in Garage mode with a car targeted, the garage panel above is hidden, the car
		// panel is shown, and the car bar moves to carMode1.
		if((mode==gameMode.Garage|| mode==gameMode.GarageAssemble) && IOMouseOverCarLoader)
		{
			NGUITools.SetActive(gui_carPanel,true);
			//narzedzia stolika
				
			if(Get().GetSkillUnLocks(3))
			{
				foreach (UIWidget widget6 in gui_tableToolWidget)
				{
					Color color6 = widget6.color;
					color6.a = 1;
					widget6.color = color6;
				}
			}else
			{
				foreach (UIWidget widget6 in gui_tableToolWidget)
				{
					Color color6 = widget6.color;
					color6.a = 0.3f;
					widget6.color = color6;
				}
			}
			
			
			if(mode==gameMode.Garage)
			{
				iTween.MoveTo(gui_carModeBar,iTween.Hash("y",gui_carMode1.transform.position.y,"easeType","easeInOutQuad","time",0.3f));
				
				TweenColor.Begin(gui_carMode1,0.4f,c1);
				TweenColor.Begin(gui_carMode2,0.4f,c2);
				
			}
			
			if(mode==gameMode.GarageAssemble)
			{
				//mount mode
				iTween.MoveTo(gui_carModeBar,iTween.Hash("y",gui_carMode2.transform.position.y,"easeType","easeInOutQuad","time",0.3f));
				
				TweenColor.Begin(gui_carMode1,0.4f,c2);
				TweenColor.Begin(gui_carMode2,0.4f,c1);
					
			}
			
		}else NGUITools.SetActive(gui_carPanel,false); 
					
	}
	
	
	
	public virtual void PartSelectMode()
	{
		PlaySwitchSFX();
		if(IOMouseOverCarLoader){IOMouseOverCarLoader.HideCarConditions();}
		mode=gameMode.PartSelect;
		UpdateGUIControlsInfo();
	}
	/// <summary>
	/// Clears the inventory hover and prepares the mountable items before the mode changes, so the
	/// redrawn UI starts from that state.
	/// </summary>
	public virtual void PartSelectMountMode()
	{
		PlaySwitchSFX();
		Inventory.Get().SetMouseOver(-1,-1);
		if(IOMouseOverCarLoader){IOMouseOverCarLoader.HideCarConditions();}
		PrepareItemsToMount();
		mode=gameMode.PartSelectMount;
		UpdateGUIControlsInfo();
	}
	/// <summary>
	/// Remembers the targeted car in mountModeCarLoader, so CarNormalMode can hide that car's
	/// items-to-mount even after the mouse has moved off it.
	/// </summary>
	public virtual void CarMountMode()
	{
		PlaySwitchSFX();
		if(IOMouseOverCarLoader)
		{
			IOMouseOverCarLoader.ShowHideBody(true);
		}
		mode=gameMode.GarageAssemble; //mount mode
		if(IOMouseOverCarLoader) 
		{
			mountModeCarLoader=IOMouseOverCarLoader;
			mountModeCarLoader.ShowHideItemsToMount(true);
		}
		
		UpdateGUIControlsInfo();
	}
	
	/// <summary>
	/// The stored loader is cleared after use, so a later CarNormalMode call does nothing to a car
	/// it no longer tracks.
	/// </summary>
	public virtual void CarNormalMode()
	{
		PlaySwitchSFX();
		mode=gameMode.Garage; //normal mode
		if(mountModeCarLoader){mountModeCarLoader.ShowHideItemsToMount(false);}
		mountModeCarLoader=null;
		UpdateGUIControlsInfo();
	}
	
	
	/// <summary>
	/// Collects every PartScript under the parent of go, so all sibling parts are switched
	/// together, not only go. go must have a parent transform.
	/// </summary>
	public virtual void SetPartScripts(GameObject go, bool b)
	{
		
		Component[] scripts = null;
		
		scripts = go.transform.parent.gameObject.GetComponentsInChildren(typeof(PartScript));
		
		
		foreach (PartScript s in scripts)
		{
			s.SwitchActive(b); 
		}
		
		
		
	}
	
	/// <summary>
	/// Drops part focus and cancels any half-finished mount or unmount before the target car's
	/// condition overlay is shown.
	/// </summary>
	public virtual void ExamineMode()
	{
		PlaySwitchSFX();
		FocusOnPart(null);
		CleanUnfinishedUnMount();
		CleanUnfinishedMount();
		if(IOMouseOverCarLoader){IOMouseOverCarLoader.ShowCarConditions();}
		
		mode=gameMode.ExamineCondition;		
		UpdateGUIControlsInfo();
	}
	
	
	/// <summary>
	/// If the tablet is open, the coroutine hides it. Otherwise the player goes straight back to
	/// walking.
	/// </summary>
	public virtual void CloseComputer()
	{
		if(showTablet)StartCoroutine(ShowTablet(false));
		else GarageOnFoot(); 
	}
	
	/// <summary>
	/// Restores first-person control: mouseLook on, maxCam and fixCam off, raycast on. The mode is
	/// reset to Garage before the UI is redrawn.
	/// </summary>
	public virtual void GarageOnFoot()
	{
		
		NGUITools.SetActive(gui_partsPanel,false);
		
		Get().SetPartMouseOver(null);
		Cursor3D.Get().SetHold1ID(-1);
		Inventory.Get().SetMouseOver(-1,-1);
		Cursor3D.Get().SwitchMouseMode(mouseMode.center);
		if(IOMouseOverCarLoader){IOMouseOverCarLoader.ShowHideBody(true);} 
		CharacterControl(true);
		mode=gameMode.Garage;
		
		mouseLook.enabled=true;
		mouseLook.readInput=true;
		maxCam.enabled=false;
		
		Cursor3D.Get().SwitchMouseMode(mouseMode.center);
		
		raycast.enabled=true;
		fixCam.enabled=false;
		UpdateGUIControlsInfo();
		
	}
	
	/// <summary>
	/// Hands the camera to fixCam, anchored at the chosen seat handle. Its height scales with the
	/// car's seat scale: a scale of 1.2 gives 0.9×1.2 = 1.08 up and 0.2 back.
	/// </summary>
	public virtual void SitInside(CarLoader carLoader, bool left, gameMode changeMode) 
	{
		PlaySitDownSFX();
		SetIODescription(String.Empty,String.Empty,String.Empty);
		Inventory.Get().SetMouseOver(-1,-1);
		CharacterControl(false);
		mode=changeMode;
		mouseLook.enabled=false;
		if(left){fixCam.pos=carLoader.GetLeftSeatHandle().transform;}
		else {fixCam.pos=carLoader.GetRightSeatHandle().transform;}
		fixCam.readInput=true;
		fixCam.camShift=new Vector3(0,0.9f*carLoader.GetSeatScale(),-0.2f);
		fixCam.rotShift=new Vector3(0,90,0);
		fixCam.noSmooth=true;
		fixCam.SetFOV(50);
		fixCam.enabled=true;
		
		
		
		carLoader.ShowHideBody(true);
		UpdateGUIControlsInfo();
	}
	
	/// <summary>
	/// Switches to the computer with a free cursor. Unlike the other mode switches, it does not
	/// redraw the mode UI.
	/// </summary>
	public virtual void SitComputer()
	{
		PlaySitDownSFX();
		CharacterControl(false);
		Inventory.Get().SetMouseOver(-1,-1);
		mode=gameMode.Computer;
		
		
		mouseLook.readInput=false;
		mouseLook.enabled=false;
		
		Cursor3D.Get().SwitchMouseMode(mouseMode.freewin);
		
	}
	
	
	
	
	/// <summary>
	/// Parkings 2 and 3 need garageUnLocks[10] and [11]. While those are locked, the upgrade offer
	/// opens instead of the trip. Otherwise the number is stored in VisitParkingNo, which
	/// AskParkingFunction reads after the player confirms.
	/// </summary>
	public virtual void AskParking(int no)
	{
		
		
		if(no==2 && !garageUnLocks[10]){UpgradeObject("#parkingC");}
		else
		if(no==3 && !garageUnLocks[11]){UpgradeObject("#parkingD");}
		
		else
		{
		VisitParkingNo=no;
		
		AskWindow("GUI_WyjscieNaParking",AskParkingYes,true,false);
		}
	}
	
	public virtual void AskParkingYes(GameObject go)
	{
		CancelWindow(go);
		StartCoroutine(AskParkingFunction());
		
	}
	/// <summary>
	/// loadingScene blocks a second run. The game is saved, followed by a 0.5 s wait, then a
	/// frame-by-frame wait until isSaved reports true, then a 1 s fade. VisitParkingNo 0–3 picks
	/// the scene. Any other value loads no scene.
	/// </summary>
	public virtual IEnumerator AskParkingFunction()
	{
		NGUITools.SetActive(gui_parkingMenu,false);
		if(loadingScene)yield break;
		loadingScene=true;
	
		GlobalData.Get().SaveGame();
		yield return new WaitForSeconds(0.5f);
		while(!GlobalData.Get().isSaved()){yield return null;}
		ScreenFader.Get().FadeToBlack(1);
		yield return new WaitForSeconds(1);
		if (VisitParkingNo==0){Loading.LoadScene("parkingA");}
		if (VisitParkingNo==1){Loading.LoadScene("parkingB");}
		if (VisitParkingNo==2){Loading.LoadScene("parkingC");}
		if (VisitParkingNo==3){Loading.LoadScene("parkingD");}
		
	}
	
	/// <summary>
	/// Toggles the orders phone. Opening saves the current mode and turns off raycast, icons,
	/// character and camera input. Closing restores the saved mode and hides the panel.
	/// </summary>
	public virtual void OpenPhoneOrders()
	{	
		if(!showOrders)
		{
			showOrders=true;
			SaveRestoreLastMode(true);
			SetIODescription(String.Empty,String.Empty,String.Empty);
			raycast.enabled=false;
			allowIcons=false;
			CharacterControl(false);
			mouseLook.readInput=false;
			maxCam.block=true;
			Cursor3D.Get().SwitchMouseMode(mouseMode.freewin);
			NGUITools.SetActive(gui_phoneOrders,true);
			orderGenerator.UpdateOrdersGUI();
			NGUITools.SetActive(gui_partsPanel,false);
			NGUITools.SetActive(gui_garagePanel,false);
			NGUITools.SetActive(gui_carPanel,false);
		}else
		{
			SaveRestoreLastMode(false);
			showOrders=false;
			NGUITools.SetActive(gui_phoneOrders,false);
		}
		
	}
	
	
	public virtual void PassOrder(int no){orderGenerator.PassJob(no);}
	
	/// <summary>
	/// Arrival place 2 must be empty to take a job. Otherwise OpenPhoneOrders toggles the open
	/// phone shut, the player is frozen, and the job runs as a coroutine.
	/// </summary>
	public virtual void AcceptOrder(int no)
	{
		if(CarLoaderPlaces.Get().GetOccupied(2))
		{
			InformationWindow("GUI_RemoveCarFromArrivalPlace",false);
		}else
		{
			OpenPhoneOrders();
			FreezePlayer(true);
			StartCoroutine(orderGenerator.TakeJob(no));
		}
	}
	
	
	/// <summary>
	/// Cars are saved first. Each file is then deleted before it is rewritten, so tags from an
	/// earlier save cannot survive. log starts as null, and += treats null as an empty string. The
	/// log is written last, so it exists only if every earlier step finished.
	/// </summary>
	public virtual void SaveGarageData()
	{
		
		string log = null;
		log+="SaveGarageData Log\n";
		
		string path="profile"+GameSettings.selectedProfile+"/";
		
		log+="SaveCarsInGarage\n";
		SaveCarsInGarage();
		
		
		if(ES2.Exists(path + "garage"))
		{
			ES2.Delete(path+"garage");
		}
		
		ES2.Save(lifter[0].GetPosForSave(),path + "garage" + "?tag=lifter0pos");
		ES2.Save(lifter[1].GetPosForSave(),path + "garage" + "?tag=lifter1pos");
		log+="garageUnLocks\n";
		ES2.Save(garageUnLocks,path + "garage" + "?tag=garageUnLocks");
		log+="skillUnLocks\n";
		ES2.Save(skillUnLocks,path + "garage" + "?tag=skillUnLocks");
		log+="tutorial\n";
		ES2.Save(tutorial,path + "garage" + "?tag=tutorial");
		
		
		if(ES2.Exists(path + "garageCustom"))
		{
			ES2.Delete(path+"garageCustom");
		}
		
		ES2.Save(garageCustomMaterials,path + "garageCustom");
		
		
		log+="SaveJobsToFile\n";
		if(ES2.Exists(path+"jobs"))
		{
			ES2.Delete(path+"jobs");
		}
		
		orderGenerator.SaveJobsToFile();
		

		
		log+="Inventory.SaveInventory\n";
		Inventory.Get().SaveInventory();   
		log+="InventoryBody.SaveInventory\n";
		InventoryBody.Get().SaveInventory();
		
		log+="Done\n";
		ES2.SaveRaw(log,path+"log_garage.txt");
		
	}
	
	
	/// <summary>
	/// Checks all 24 parking slots for a saved file. It returns true if at least one slot has no
	/// file, and records each slot's result in parkingOccupied.
	/// </summary>
	public virtual bool CheckParkingOccupied()
	{
		string path="profile"+GameSettings.selectedProfile+"/";
		bool missingData=false;
		for(int i=0;i<24;i++)
		{
			if(ES2.Exists(path + "parking" + i))
			{
				parkingOccupied[i]=true;
			}else{parkingOccupied[i]=false; missingData=true;}
		}
		return missingData;
	}
	
	/// <summary>
	/// The lifter0pos tag works as a sanity check. If the garage file exists without it, a load
	/// error text is set and the method returns before cars, inventory or jobs are loaded. With no
	/// garage file at all, parking flags and 30 unlock flags are reset, so garageUnLocks must hold
	/// at least 30 entries.
	/// </summary>
	public virtual void LoadGarageData()
	{
		
		string path="profile"+GameSettings.selectedProfile+"/";
		
		
		if(ES2.Exists(path+"garage"))
		{
			
			if(!ES2.Exists(path + "garage" + "?tag=lifter0pos"))
			{
				GlobalData.blockBonusText=true;
				GlobalData.loadingTextBonus="Load Game ERROR (garage)";
				return;
			}
		
			lifter[0].InstantSet(ES2.Load<int>(path + "garage" + "?tag=lifter0pos"));
			lifter[1].InstantSet(ES2.Load<int>(path + "garage" + "?tag=lifter1pos"));
		
			garageUnLocks = ES2.LoadArray<bool>(path + "garage" + "?tag=garageUnLocks");
			skillUnLocks = ES2.LoadArray<bool>(path + "garage" + "?tag=skillUnLocks");
			tutorial = ES2.LoadArray<bool>(path + "garage" + "?tag=tutorial");
			
			if(ES2.Exists(path+"garageCustom"))
			{
				garageCustomMaterials = ES2.LoadArray<int>(path + "garageCustom");
			}

		}else
		{
		
				for (int i=0;i<24;i++){parkingOccupied[i]=false;}
				for (int i1=0;i1<30;i1++){garageUnLocks[i1]=false;}
			
		}
			
		CheckParkingOccupied();
			

		// The cars load in a coroutine that is not waited on. Code that needs them should poll
		// GarageLoaded.
		StartCoroutine(Get().LoadCarsInGarage());
		Inventory.Get().LoadInventory();
		InventoryBody.Get().LoadInventory();
		orderGenerator.LoadJobsFromFile();

	}
	
	
	
	public virtual void SaveCarsInGarage()
	{
		foreach(CarLoader carLoader in carOnScene)
		{
			carLoader.SaveCarToFile();	
		}
	}
	
	/// <summary>
	/// Loads the cars strictly one at a time, yielding every frame until the current car reports
	/// IsLoadedFromFile. garageLoaded turns true only after the last car has loaded.
	/// </summary>
	public virtual IEnumerator LoadCarsInGarage()
	{
		for(int i=0; i<carOnScene.Length;i++)
		{
			carOnScene[i].LoadCarFromFile();
			GlobalData.SetLoadingBonusText(carOnScene[i].GetName());
			while(true)
			{
				yield return null;
				if(carOnScene[i].IsLoadedFromFile())
				{
					break;
				}
			}
		}
		garageLoaded=true;
	}
	
	public virtual bool GarageLoaded() 
		{
			return garageLoaded;
		}
	
	/// <summary>
	/// Only one loan is allowed: accepting needs bankLoan == 0. Accepting raises bankLoan to 1 and
	/// adds 2000 money.
	/// </summary>
	public virtual void BankLoan()
	{
		if(GlobalData.bankLoan==0)
		{
			AskWindow("bankLoanAsk",BankLoanYes,true,true);
		}else
		{
			InformationWindow("bankLoanError",true);
		}
	}
	
	public virtual void BankLoanYes(GameObject go)
	{
		CancelWindow(go);
		GlobalData.bankLoan++;
		GlobalData.money=GlobalData.money+2000;
	}
	

	
	/// <summary>
	/// Starts the save and toggles pause without waiting for isSaved.
	/// </summary>
	public virtual void SaveOnly()
	{	
		GlobalData.Get().SaveGame();
		SwitchPause();
	}
	
	
	
	public virtual void QuitOnly(){AskWindow("M_PauseOnlyQuit",QuitOnlyYes,true,false);}
	
	public virtual void QuitOnlyYes(GameObject go)
	{
		CancelWindow(go);
		StartCoroutine(QuitOnlyInternal());
	}
	
	/// <summary>
	/// Leaves for the menu without saving. quitting stops a second call from starting another fade.
	/// </summary>
	public virtual IEnumerator QuitOnlyInternal()
	{
		if(quitting)yield break;
		quitting=true;
		ScreenFader.Get().FadeToBlack(1);
		yield return new WaitForSeconds(1);
		Loading.LoadScene("menu");
	}
	
	
	
	/// <summary>
	/// Same as QuitOnlyInternal, but it saves first and waits until the save reports done.
	/// </summary>
	public virtual IEnumerator QuitToMenu()
	{
		if(quitting)yield break;
		quitting=true;
		GlobalData.Get().SaveGame();
		yield return new WaitForSeconds(0.5f);
		while(!GlobalData.Get().isSaved()){yield return null;}
		ScreenFader.Get().FadeToBlack(1);
		yield return new WaitForSeconds(1);
		Loading.LoadScene("menu");
		
	}
	
	
	/// <summary>
	/// Toggles carrying the oil bin by parenting it to the character. On pickup, canPlaceOilBin
	/// stays false during the 1 s tween to local (0, z 0.15). The utylizacja_oleju collider is a
	/// trigger while the bin is carried and is set back to solid when it is dropped.
	/// </summary>
	public virtual IEnumerator TakeOilBin()
	{	
		GameObject oil = GameObject.Find("OlejPojemnik");
		if(oil.transform.parent!=characterMotor.transform)
		{
			canPlaceOilBin=false;
			PlayMaterialSFX();
			haveOilBin=true;
			oil.transform.parent=characterMotor.transform;
			iTween.MoveTo(oil.gameObject,iTween.Hash("x",0,"z",0.15f,"islocal",true,"easeType","easeInOutQuad","loopType","none","delay",0,"time",1f));
			iTween.RotateTo(oil.gameObject,iTween.Hash("y",characterMotor.transform.rotation.y,"islocal",true,"easeType","easeInOutQuad","loopType","none","delay",0,"time",1f));
		
			oil.transform.FindChild("utylizacja_oleju").collider.isTrigger=true;
			yield return new WaitForSeconds(1f);
			canPlaceOilBin=true;
		}else
		{
			PlayMaterialSFX();
			canPlaceOilBin=false;
			haveOilBin=false;
			iTween.Stop(oil.gameObject);
			oil.transform.parent=null;
			oil.transform.FindChild("utylizacja_oleju").collider.isTrigger=false;
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Returns true when money is at least amount. For example, money 500 and amount 500 gives
	/// true, and amount 501 gives false.
	/// </summary>
	public virtual bool CheckIfHaveMoney(int amount)
	{
		int b;
		bool result;
			if(GlobalData.money<amount)
			{
				b=0;
			}
			else{ b=1; }
		
		result=(b!=0);
		return result;
	}
	
	/// <summary>
	/// True while partMouseOver holds a part.
	/// </summary>
	public virtual bool isPartMouseOver()
	{
		int b;
		bool result;
		if(partMouseOver==null){b=0;}
		else{b=1;}
		result = (b!=0);
		return result;
	}
	/// <summary>
	/// Returns true in every case.
	/// </summary>
	public virtual bool canFocusOnPart()
	{

		return true;
	}
	
	
	
	
	// UI >>>>>>>>>>>>>>>>>>>>>>>>>
	public virtual void FocusedOnMount(bool b)
	{
		focusedOnMount=b;
	}
	
	public virtual bool isFocusedOnMount()
	{
		return focusedOnMount;
	}
	
	/// <summary>
	/// Turns the collider on for sec seconds, then off again.
	/// </summary>
	public virtual IEnumerator ActiveForSec(Collider go, float sec)
	{
		go.active=true;
		yield return new WaitForSeconds(sec);
		go.active=false;
	}
	
	/// <summary>
	/// Reserves a body slot, then waits until the selection popup sets selectedPartToMount away
	/// from -1. The value 999 means cancelled or nothing to mount, and the reservation is freed.
	/// </summary>
	public virtual IEnumerator BodyMount()
	{
		CarLoader carLoader = IOMouseOverCarLoader;
				
		Inventory.Get().SetMouseOver(-1,-1);
		if(carLoader){carLoader.ShowHideBody(true);}
		
		int id = InventoryBody.Get().SetBodyToMount();
		
		while(selectedPartToMount==-1){yield return null;}
		if(selectedPartToMount!=999)
		{
			yield return null; // opuznienie - znajdowalo najblzsza czesc od myszki
			// The car is read again after the extra frame. If no car is targeted, the reserved
			// body is freed. A MountBodyPart result of 0 also frees it, and any other result calls
			// InvokeLoseTo.
			carLoader = IOMouseOverCarLoader;
			if(carLoader==null){InventoryBody.Get().FreeBodyMount(); yield break;}
			
			if(carLoader.MountBodyPart(id)==0){InventoryBody.Get().FreeBodyMount();}
				else{InventoryBody.Get().InvokeLoseTo();}
		}else
		{
			InventoryBody.Get().FreeBodyMount(); 
		}
	}
	
	 //  Body
	
	
	
	
	public virtual void ShowSelectPartMount(int id, bool forBody)
	{
		// Resets selectedPartToMount to -1 so BodyMount's wait starts fresh. If the chosen
		// inventory has nothing to mount, 999 is selected at once, which closes the popup and ends
		// that wait.
		SaveRestoreLastMode(true);
		
		CharacterControl(false);
		mouseLook.readInput=false;
		maxCam.block=true;
		raycast.enabled=false;
		selectedPartToMount=-1;
		showInventoryPartSelect=true;
		Cursor3D.Get().SwitchMouseMode(mouseMode.freewin);
		SetIODescription(String.Empty,String.Empty,String.Empty);
		NGUITools.SetActive(gui_inventoryMount,true);
		if(!forBody)
		{
			if (Inventory.Get().MakeInventoryMount(id)==0)
			{
				SelectPartToMount(999); 
				InformationWindow("GUI_NieMaPrzedmiotowDoZalozenia",false);
			}
		}else
		{
			if (InventoryBody.Get().MakeInventoryMount(id)==0)
			{
				SelectPartToMount(999); 
				InformationWindow("GUI_NieMaPrzedmiotowDoZalozenia",false);
			}
		}
		
	}
	
	//brak przedmiotow zakonczenie
	public virtual void SelectPartToMount(int slotNo) 
	{
		// Closes the mount popup and restores the saved mode. The slot number is handed over
		// through selectedPartToMount.
		showInventoryPartSelect=false;
		selectedPartToMount=slotNo;
		SaveRestoreLastMode(false);
		NGUITools.SetActive(gui_inventoryMount,false);
	}
	
	/// <summary>
	/// Passes the junk sale on to Inventory.
	/// </summary>
	public virtual void SellJunk() {
		//odrzucenie bezuzytecznych
		Inventory.Get().SellJunk();	
	}
	
	/// <summary>
	/// Passes the sale of every inventory item on to Inventory.
	/// </summary>
	public virtual void SellAllInventory() {
		//Uwaga! Wszystkie przedmioty w schowku zostana sprzedane!
		Inventory.Get().SellAll();	
	}
	
	
	//Inventory
	public virtual void ShowInventory()
	{
		// Toggles the inventory and uses the same mode save/restore pairing as the orders phone.
		// When it opens with more than 500 items across both inventories, a warning window is
		// shown.
		if(!showInventory)
		{
			SetIODescription(String.Empty,Localization.instance.Get("GUI_Sell"),Localization.instance.Get("GUI_SellAll"));
			showInventory=true;
			SaveRestoreLastMode(true);
			raycast.enabled=false;
			allowIcons=false;
			
			CharacterControl(false);
			mouseLook.readInput=false;
			maxCam.block=true;
			Cursor3D.Get().SwitchMouseMode(mouseMode.freewin);
			NGUITools.SetActive(gui_inventory,true);
			NGUITools.SetActive(gui_partsPanel,false);
			NGUITools.SetActive(gui_garagePanel,false);
			NGUITools.SetActive(gui_carPanel,false);
			int items =Inventory.Get().ItemsInSlotsCount()+ InventoryBody.Get().ItemsInSlotsCount();
			if(items>500) //debug info techniczne
			{
				InformationWindow("Inventory_PartsWarning",false);
			}
			
		}else
		{
			showInventory=false;
			SaveRestoreLastMode(false);
			NGUITools.SetActive(gui_inventory,false);
		}
	}
	

	
}
