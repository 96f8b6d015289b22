/*
 * Generates customer repair orders, turns an accepted order into a damaged car in the garage,
 * checks repair progress and pays the player when the order is finished. Pending offers live in
 * `jobs` and accepted orders in `jobs_cars`. `Update` runs a timer that calls `GenerateNewJob`,
 * which calls `PreGenerateJob` to pick a car, colour, systems and fault subtypes, then calls
 * `UpdateOrdersGUI` to redraw the offer cards. `TakeJob` loads the car, damages its parts through
 * `GenerateJob`, records a baseline for `CheckScam` and moves the job into `jobs_cars`. `CheckJob`
 * must run before the order-info GUI methods, `AskFinishOrder` and `FinishOrder`, because it sets
 * the current job index, the car loader and every price they read. `SaveJobsToFile` and
 * `LoadJobsFromFile` persist both lists per profile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class OrderGeneratorScript : MonoBehaviour
{    
    /// <summary>
    /// Seconds since the last offer was generated, passed or taken; `Update` adds to it only while
    /// fewer than four offers are pending and no tutorial window is shown.
    /// </summary>
    private float orderTimer = 0.0f;
    /// <summary>
    /// Threshold for `orderTimer`. It starts at 2 s so the first offer comes quickly, becomes 30 s
    /// after an offer is generated or taken and 5 s after one is declined. Both timer values are
    /// saved with the jobs.
    /// </summary>
    private float nextOrderTime = 2.0f;
    
    /// <summary>
    /// Played by `GenerateNewJob` on every call, before the new offer is built.
    /// </summary>
    public AudioSource orderPhoneSfx;

	/// <summary>
	/// Index in this array equals `JobPart.type` and the position in `Job.jobType`. Type 5 is
	/// handled as the car body in `CheckJob` and `GenerateJob`. The names are also used to build
	/// description keys.
	/// </summary>
	private string[] c_typeName = new string[] { "Engine", "Susp", "Brakes", "Exhaust", "Gearbox", "Body" };
    /// <summary>
    /// One row per type; the column index is the `JobPart.subtype` value, and `PreGenerateJob` uses
    /// the pair to build a key such as "OD_Susp_Knocking_2".
    /// </summary>
    private string[][] c_subTypeNames = new string[][] { 
         new string[]{"General", "Power", "Noise", "Oil", "Filters", "Timing", "DontStart"}, 
         new string[]{"General", "Control", "Knocking"},
         new string[]{"General"},
         new string[]{"General"},
         new string[]{"General","Unit","Clutch"},
         new string[]{"General","PaintOriginal"}
         }; 
    /// <summary>
    /// How many subtypes `PreGenerateJob` may draw for each type; subtype indices are drawn from 0
    /// to count-1 of the matching row.
    /// </summary>
    private int[] c_subTypeCount = new int[]{6,2,1,1,1,2};

    //Gui Stuff
    public GameObject orderItemPrefab;
    /// <summary>
    /// Holds one card per pending offer; `UpdateOrdersGUI` destroys all of its children and
    /// rebuilds them in list order.
    /// </summary>
    public UITablePositioned gui_orderItemGrid;
    public GameObject jobPartPrefab;
    public GameObject partItemPrefab;
    /// <summary>
    /// Holds one checkbox row per job part of the inspected car; the rows form a radio group, so
    /// one job part is selected at a time.
    /// </summary>
    public UIGrid gui_orderInfoJobPart;
    /// <summary>
    /// Holds one row per part of the currently selected job part; it is rebuilt by
    /// `UpdateOrderGUISelectJobPart`.
    /// </summary>
    public UIGrid gui_orderInfoPartItem;
    /// <summary>
    /// Single detail panel reused for whichever accepted order `CheckJob` last selected.
    /// </summary>
    public GameObject gui_orderItem;
    /// <summary>
    /// `TakeJob` refuses to bring in a car while this blocker reports any object inside it.
    /// </summary>
    public LifterBlocker middleBlocker;

    /// <summary>
    /// Pending offers as `Job` objects, at most four. A card's Yes/No buttons carry its position in
    /// this list, and `GlobalData.jobs` mirrors the length after each change.
    /// </summary>
    private UnityScript.Lang.Array jobs = new UnityScript.Lang.Array();
    /// <summary>
    /// Accepted jobs whose car is in the garage. Each one is linked to its car through `Job.id`,
    /// which `TakeJob` sets to the loader slot.
    /// </summary>
    private UnityScript.Lang.Array jobs_cars = new UnityScript.Lang.Array();
    
    /// <summary>
    /// Job part index last shown in the part list, so `MarkPart` can redraw the same list after
    /// toggling a mark.
    /// </summary>
    int lastUpdateOrderGUISelectJobPart = 0;    
    /// <summary>
    /// Index into `jobs_cars` set by `CheckJob`; every later GUI and finish method reads the job at
    /// this index.
    /// </summary>
    int currentOrderInfoJob = 0;
    /// <summary>
    /// The four prices below are recomputed by `CheckJob` on each call. Spend is the value of
    /// repaired parts, task bonus is half the spend of each fully done job part, job bonus is half
    /// the spend when everything is done, and income is the sum of all three.
    /// </summary>
    int currentOrderSpendprice = 0;
    int currentOrderTaskbonusprice = 0;
    int currentOrderJobbonusprice = 0;
    int currentOrderIncomeprice = 0;
    /// <summary>
    /// True only when every job part passed in the last `CheckJob`; it decides whether
    /// `AskFinishOrder` finishes without asking, whether the job bonus is paid and whether
    /// `FinishOrder` grants XP.
    /// </summary>
    bool currentOrderJobeDone = false;
    /// <summary>
    /// Car loader last passed to `CheckJob`; the part list, part marking and finish methods act on
    /// this car.
    /// </summary>
    CarLoader currentOrderCarLoader;

    /// <summary>
    /// Linear scan of pending offers only; accepted jobs in `jobs_cars` are not checked.
    /// `PreGenerateJob` uses it so two pending offers do not use the same car file.
    /// </summary>
    public virtual bool IsCarInPreGeneratedJobs(string car_file){
    	foreach(var job in jobs){
    		if ((job as Job).carFile == car_file) return true;
    	}
    	return false;
    }

   	public virtual void PreGenerateJob(int xp){
		// With four offers already pending the request is dropped, so the list never grows past
		// four through this method.
		if (jobs.length > 3){
			Debug.LogWarning("No more job slots");
			return;
		}

		int i = 0;
		
		// The level is `(xp + 1) / 1000` with integer division after clamping: xp 998 gives 0, xp
		// 999 gives 1, xp 2500 gives 2 and xp 8000 gives 8.
		xp = Mathf.Clamp(xp,0,8000); // here clamp for hardness level
		int currentXpLevel = (xp + 1) / 1000;
		
		Debug.Log("Player XP " + currentXpLevel);
		// Pick Car
		string tempCarFile = null;

		// `carMaxIndex` is a tier threshold, not a list index. Each level maps to the number of
		// base cars it unlocks: level 0 gives 2 and level 6 or higher gives all 15.
		int carMaxIndex = 0;
		if (currentXpLevel == 0) {
			// Beginner
			carMaxIndex = 2;
		}else if (currentXpLevel == 1){
			carMaxIndex = 4;
		}else if (currentXpLevel == 2){
			carMaxIndex = 7;
		}else if (currentXpLevel == 3){
			carMaxIndex = 9;
		}else if (currentXpLevel == 4){
			carMaxIndex = 11;
		}else if (currentXpLevel == 5){
			carMaxIndex = 13;
		}else{
			carMaxIndex = 15;
		}

		// The tiers are cumulative, so every block whose threshold is reached adds its cars. Level
		// 1 (threshold 4) gets the first four cars, and level 2 (threshold 7) gets seven.
		var carFiles = new List<string>();
		if (carMaxIndex >= 2) {
			carFiles.Add( "car_RinoPiccolo" );
			carFiles.Add( "car_RoyaleBianco" );
		}

		if (carMaxIndex >= 4) {
			carFiles.Add( "car_KatagiriKatsumoto" );
			carFiles.Add( "car_RoyaleCrown" );
		}

		if (carMaxIndex >= 7) {
			carFiles.Add( "car_MioveniUrs" );
			
			carFiles.Add( "car_SalemFlamo" );
			carFiles.Add( "car_SalemKieran" );
		}

		if (carMaxIndex >= 9) {
			carFiles.Add( "car_MayenM6" );
			
			carFiles.Add( "car_BoltHellcat" );
		}

		if (carMaxIndex >= 11) {
			carFiles.Add( "car_MayenM8" );
			
			carFiles.Add( "car_BoltReptilia" );
		}

		if (carMaxIndex >= 13) {
			carFiles.Add( "car_TempestMagnum" );
			
			carFiles.Add( "car_DelrayImperator" );
		}

		if (carMaxIndex >= 15) {
			carFiles.Add( "car_RoyaleGTR" );
			
			carFiles.Add( "car_SalemSpectre" );
		}

		// Extra cars join the pool only when the matching `GetDLC` flag is true and the level's
		// tier is high enough.
		if (carMaxIndex >= 4 && SteamScript.GetDLC1()) {
			carFiles.Add( "car_Kaszlak" );
		}

		if (carMaxIndex >= 7 && SteamScript.GetDLC3()) {
			carFiles.Add( "car_SakuraGT20" );
			
			carFiles.Add( "car_DelrayCustom" );
			carFiles.Add( "car_SalemSpectreFastback" );
		}

		if (carMaxIndex >= 7 && SteamScript.GetDLC4()) {
			carFiles.Add( "car_BolthornGrandMojave" );
			
			carFiles.Add( "car_CastorEarthquake" );
			carFiles.Add( "car_CastorEarthquakeRex" );
		}

		// Draws random cars until it finds one that no pending offer uses.
		while(true){
			i = Random.Range(0, carFiles.Count);
			tempCarFile = carFiles[i];

			if (!IsCarInPreGeneratedJobs(tempCarFile)){
				break;
			} 
		}

		// Car Color
		Color randomCarColor = new Color();

		// Saturation and value are kept above 0.1 and value below 0.8, and the result is converted
		// to an RGB `Color` for the job.
		var randColor = new ColorHSV(Random.Range(0f, 256f), Random.Range(0.1f, 1f) , Random.Range(0.1f, 0.8f));
		randomCarColor = randColor.ToColor();

		// Job JobType Modification
		int maxJobsIndex = 0; 
		// Only system indices below `maxJobsIndex` can be picked. Level 0 allows Engine and Susp
		// only, level 1 adds Brakes, and level 4 or higher allows all six.
		if (currentXpLevel == 0) {
			// Beginner
			maxJobsIndex = 2;
		}else if (currentXpLevel == 1){
			maxJobsIndex = 3;
		}else if (currentXpLevel == 2){
			maxJobsIndex = 4;
		}else if (currentXpLevel == 3){
			maxJobsIndex = 5;
		}else if (currentXpLevel == 4){
			maxJobsIndex = 6;
		}else{
			maxJobsIndex = 6;
		}
		
		// Number of systems in the order, from 1 to `Clamp(level, 1, 4)`, since the integer
		// `Random.Range` excludes its upper bound. Level 0 always gives 1, level 3 gives 1 to 3,
		// and level 5 or higher gives 1 to 4. The count never exceeds `maxJobsIndex`, so the
		// picking loop below can finish.
		var randomJobsSize = Random.Range (1, Mathf.Clamp(currentXpLevel,1,4) + 1); 
		var randomJobType = new bool[6];
		var tempJobsSize = randomJobsSize;
		// Rejection loop: it redraws until the requested number of distinct systems is flagged in
		// `randomJobType`.
		while(tempJobsSize > 0){
			i = Random.Range (0, maxJobsIndex);
			if(!randomJobType[i]){
				randomJobType[i] = true;
				tempJobsSize--;
			}
		}

		// Job Sub Type
		var randomJobSubType = new bool[6,10] as bool[,];

		// The first cap shrinks as more systems are chosen, for example 3 for four systems and 6
		// for one. Levels 0 to 4 then replace it with a fixed cap, so the size-based value only
		// applies at level 5 and above.
		var maxJobsSubTypeIndex = 0; 
		if(randomJobsSize == 5){
			maxJobsSubTypeIndex = 3;
		}
		if(randomJobsSize == 4){
			maxJobsSubTypeIndex = 3;
		}
		if(randomJobsSize == 3){
			maxJobsSubTypeIndex = 4;
		}
		if(randomJobsSize == 2){
			maxJobsSubTypeIndex = 5;
		}
		if(randomJobsSize == 1){
			maxJobsSubTypeIndex = 6;
		}
		
		if (currentXpLevel == 0) {
			// Beginner
			maxJobsSubTypeIndex = 1;
		}else if (currentXpLevel == 1){
			maxJobsSubTypeIndex = 2;
		}else if (currentXpLevel == 2){
			maxJobsSubTypeIndex = 2;
		}else if (currentXpLevel == 3){
			maxJobsSubTypeIndex = 3;
		}else if (currentXpLevel == 4){
			maxJobsSubTypeIndex = 3;
		}

		var ss = 0;
		var loopJobTypeSize = 0;
		for(int j = 0;j < randomJobType.Length;j++){
			if (randomJobType[j])
			{
				// Each chosen system gets 1 to `min(cap, c_subTypeCount)` distinct subtypes. For
				// example, Engine with cap 3 draws from `Range(1, 4)` and gets 1 to 3, while
				// Brakes with a count of 1 always gets exactly one.
				tempJobsSize = Random.Range(1, Mathf.Min(maxJobsSubTypeIndex+1,c_subTypeCount[ss]+1));
				// Running total of chosen subtypes; it sizes the `jobParts` array filled below.
				loopJobTypeSize+=tempJobsSize;
				while(tempJobsSize > 0){
					i = Random.Range (0, c_subTypeCount[ss]);
					if(!randomJobSubType[ss,i]){
						randomJobSubType[ss,i] = true;
						tempJobsSize--;
					}
				}
			}
			// `ss` moves forward for every type, chosen or not, so it always equals `j` and
			// selects the matching row of `c_subTypeCount`.
			ss++;
		}

		/* Job JobPart Modification */
		JobPart[] jobParts = new JobPart[loopJobTypeSize] ;
		// `ss` is reused as the write index; parts are stored in type order and then subtype
		// order, one per flagged cell of the grid.
		ss = 0;
		for(int xx = 0; xx < randomJobSubType.GetLength(0); xx++){
			for(int yy = 0; yy < randomJobSubType.GetLength(1); yy++){
				if (randomJobSubType[xx,yy])
				{
					jobParts[ss] = new JobPart();
					jobParts[ss].type = xx;
					jobParts[ss].subtype = yy;
					// The key ends in a variant from 1 to 3, e.g. "OD_Engine_Power_3", and
					// `AddButtonForJob` and `UpdateOrderGUI` look it up for display.
					jobParts[ss].desc = "OD_"+c_typeName[xx]+"_"+c_subTypeNames[xx][yy]+"_"+(Random.Range(0,3)+1);
                    bool tempEasyMode = false;
					
					int easyModeChance = 0;
                    // The chance that a part is easy mode falls with level: 100 % up to level 1,
                    // then 75, 50 and 25, and 0 from level 5. A roll from 1 to 100 at or below the
                    // chance sets it, and `GenerateJob` then pre-examines that part's damaged
                    // components.
                    if (currentXpLevel <= 1){
                        easyModeChance = 100;
                    }else if (currentXpLevel <= 2){
                        easyModeChance = 75;
                    }else if (currentXpLevel <= 3){
                        easyModeChance = 50;
                    }else if (currentXpLevel <= 4){
                        easyModeChance = 25;
                    }else{
                        easyModeChance = 0;
                    }

                    if(Random.Range(1,101) <= easyModeChance) tempEasyMode = true;

					jobParts[ss].easyMode = tempEasyMode;
					ss++;
				}
			}
		}
		
		/* row add */
		Job pregeneratedJob = new Job();
    	// Stays -1 while the offer is pending; `TakeJob` replaces it with the loader slot that
    	// links the job to its car.
    	pregeneratedJob.id	= -1; // -1 if is not used
        pregeneratedJob.carFile = tempCarFile;
        pregeneratedJob.carColor = randomCarColor;
        pregeneratedJob.jobType = randomJobType;
        pregeneratedJob.jobParts = jobParts;
        pregeneratedJob.jobPartsCount = loopJobTypeSize;
        // Stores the clamped XP the offer was built for. `AddButtonForJob` locks the offer when
        // this exceeds the player's XP, and `GenerateJob` derives the damage level from it.
        pregeneratedJob.forXP = xp;

        jobs.Add(pregeneratedJob);
        // `Update` reads this mirror to decide whether more offers may be generated.
        GlobalData.jobs = jobs.length;
       
       Debug.Log("Pregenerate Job : Done");
    } 
   	
    /// <summary>
    /// Builds one offer card for `jobs[i]`. Both buttons carry `i`, so the cards must be rebuilt
    /// after any removal from `jobs` to keep positions matched, and `PassJob` does this through
    /// `UpdateOrdersGUI`.
    /// </summary>
    public virtual void AddButtonForJob(int i){
    	Job infoJob = jobs[i] as Job;
    	
        GameObject newOrderItem = NGUITools.AddChild(gui_orderItemGrid.gameObject, orderItemPrefab);
        newOrderItem.transform.localPosition = Vector3.zero;
        newOrderItem.name = "OrderItem"+i.ToString();

        UITexture carTexture = newOrderItem.transform.FindChild("carTexture").GetComponent(typeof(UITexture)) as UITexture;
        carTexture.mainTexture = GlobalData.Get().GetCarPrev(infoJob.carFile);

        UILabel carName = newOrderItem.transform.FindChild("carName").GetComponent(typeof(UILabel)) as UILabel;
        carName.text = GlobalData.Get().GetCarName(infoJob.carFile);

        UISprite colorIcon = newOrderItem.transform.FindChild("colorIcon").GetComponent(typeof(UISprite)) as UISprite;
        // Alpha is forced to 1 so the icon is opaque, because a job's colour alpha is later used
        // to hold paint condition.
        colorIcon.color = new Color (infoJob.carColor.r, infoJob.carColor.g, infoJob.carColor.b, 1.0f);

        NGUISendMessageOnClick_Int btnNo = newOrderItem.transform.FindChild("NoButton").GetComponent(typeof(NGUISendMessageOnClick_Int)) as NGUISendMessageOnClick_Int;
        btnNo.SendMessageParam = i;

        NGUISendMessageOnClick_Int btnYes = newOrderItem.transform.FindChild("YesButton").GetComponent(typeof(NGUISendMessageOnClick_Int)) as NGUISendMessageOnClick_Int;
        btnYes.SendMessageParam = i;

        // Offers built for more XP than the player has show the required XP, and the Yes button's
        // collider is disabled so the offer cannot be accepted.
        if (infoJob.forXP > GlobalData.xp){
	        UILabel orderInfoXp = newOrderItem.transform.FindChild("label_xpinfo").GetComponent(typeof(UILabel)) as UILabel;
	        orderInfoXp.text = string.Format(Localization.instance.Get("GUI_Order_XP"),infoJob.forXP);

	        newOrderItem.transform.FindChild("YesButton").collider.enabled = false;
	    }

        // paint order description using jobParts of the job
        foreach(var jobParts in infoJob.jobParts){
        	// The bracketed hex codes are colour tags in the label text; each job part adds one
        	// line, with an easy-mode note when set, to the prefab's description label.
        	var easyModeText = string.Empty;
        	if(jobParts.easyMode) easyModeText = " "+"[FFB533]"+Localization.instance.Get("OD_EasyMode_Repair")+"[FFFFFF]";
        	UILabel label = newOrderItem.transform.FindChild("desc").GetComponent(typeof(UILabel)) as UILabel;
			label.text += "[FFB533]-[FFFFFF] "+Localization.instance.Get(jobParts.desc)+easyModeText+"\n";
        }

        // paint sprites inside job for type
        var k = 0;
        // Icons `icon1` to `icon6` follow the six `jobType` flags; systems not in the order are
        // dimmed to 25 % alpha.
        foreach(var isj in infoJob.jobType){
        	UISprite spriteType = newOrderItem.transform.FindChild("icon"+(k+1)).GetComponent(typeof(UISprite)) as UISprite;

            if (!isj){
                 var color = spriteType.color;
                 color.a = 0.25f;
                 spriteType.color = color;
            } else {
                 var color1 = spriteType.color;
                 color1.a = 1.0f;
                 spriteType.color = color1;
            }

            k++;
        }

        // Asks the table to lay out its children again.
        gui_orderItemGrid.repositionNow=true; 
    }
        
    /// <summary>
    /// Declines offer `i`. The timer restarts with a 5 s threshold so a replacement comes soon, and
    /// the cards are rebuilt so the remaining buttons carry their new positions.
    /// </summary>
    public virtual void PassJob(int i){
    	orderTimer = 0;
		nextOrderTime = 5.0f;
		
		jobs.RemoveAt(i);
		
        UpdateOrdersGUI();

        GlobalData.jobs = jobs.length;
    }
    
    /// <summary>
    /// Clears every card and rebuilds one per pending offer, in list order.
    /// </summary>
    public virtual void UpdateOrdersGUI(){
        foreach (Transform t in gui_orderItemGrid.gameObject.transform){
            Destroy(t.gameObject);
        }
        
        for(var i=0; i<jobs.length; i++){
            AddButtonForJob(i);
        }       
    }

    /// <summary>
    /// `no` is an index into the car's `PartScript` components, the value a PartMark button carries
    /// from `partList`. The method toggles that part's highlight and redraws the list of the last
    /// selected job part so the mark colour updates.
    /// </summary>
    public virtual void MarkPart(int no){
        var carParts = currentOrderCarLoader.GetRoot().GetComponentsInChildren(typeof(PartScript));
        var debugPart = (carParts[no] as PartScript);

        debugPart.markImportantPart = !debugPart.markImportantPart;
        
        UpdateOrderGUISelectJobPart(lastUpdateOrderGUISelectJobPart);
    }

    /// <summary>
    /// Lists the parts of job part `no` of the current accepted job, using the `_name`,
    /// `_partfound` and `_partdone` arrays that `CheckJob` fills, so `CheckJob` must have run for
    /// this car first.
    /// </summary>
    public virtual void UpdateOrderGUISelectJobPart(int no){
        lastUpdateOrderGUISelectJobPart = no;

        // Old rows are hidden at once as well as destroyed, since `Destroy` only removes them at
        // the end of the frame.
        foreach(Transform t in gui_orderInfoPartItem.gameObject.transform){            
            t.active = false;            
            Destroy(t.gameObject);
        }
        
        // This component order must match the one `GeneratePart` used when it recorded the indices
        // in `partList`.
        var carParts = currentOrderCarLoader.GetRoot().GetComponentsInChildren(typeof(PartScript));

        var inJob = jobs_cars[currentOrderInfoJob] as Job;
        var count = 0;
        
        GameObject newInfoPartItem = null;
        string tempOrderName = null;
        // `count` walks the three parallel arrays, so row N describes entry N of each.
        foreach(var name in inJob.jobParts[no]._name){
            newInfoPartItem = NGUITools.AddChild(gui_orderInfoPartItem.gameObject, partItemPrefab);    
            
            // Parts the player has not examined show a placeholder instead of their name.
            if (inJob.jobParts[no]._partfound[count])
                (newInfoPartItem.transform.FindChild("PartName").GetComponent(typeof(UILabel)) as UILabel).text = name;
            else
                (newInfoPartItem.transform.FindChild("PartName").GetComponent(typeof(UILabel)) as UILabel).text = Localization.instance.Get("GUI_Order_PartNotFound");

            if (inJob.jobParts[no]._partdone[count]){
                tempOrderName = "ok";
            }
            else{
                tempOrderName = "no";
            }

            (newInfoPartItem.transform.FindChild("PartDone").GetComponent(typeof(UISprite)) as UISprite).spriteName = tempOrderName;

            // The mark button works only for examined, non-body parts whose row has an entry in
            // `partList`. Rows that `CheckJob` appends for oil or paint lie past `partList.Count`
            // and get no mark. A body job's list holds panel numbers, not component indices.
            if(count < inJob.jobParts[no].partList.Count && inJob.jobParts[no].type != 5 && inJob.jobParts[no]._partfound[count]){
            var currentPart = carParts[inJob.jobParts[no].partList[count]] as PartScript;

            if(currentPart){
                if(currentPart.markImportantPart)    
                    (newInfoPartItem.transform.FindChild("PartMark").GetComponent(typeof(UISprite)) as UISprite).color = Color.cyan;
                else
                    (newInfoPartItem.transform.FindChild("PartMark").GetComponent(typeof(UISprite)) as UISprite).color = Color.gray;

                (newInfoPartItem.transform.FindChild("PartMark").GetComponent(typeof(NGUISendMessageOnClick_Int)) as NGUISendMessageOnClick_Int).obj = gameObject;
                (newInfoPartItem.transform.FindChild("PartMark").GetComponent(typeof(NGUISendMessageOnClick_Int)) as NGUISendMessageOnClick_Int).SendMessageParam = inJob.jobParts[no].partList[count];
                }else {
                    newInfoPartItem.transform.FindChild("PartMark").active = false;
                }
            }else{
                newInfoPartItem.transform.FindChild("PartMark").active = false;
            }
            
            // Row names start with "0_" for found but unrepaired parts, "1_" for unknown parts and
            // "2_" for repaired parts, followed by the part name. A grid that orders by name then
            // groups the rows by state.
            var pfix = null as string;
                        
            if (inJob.jobParts[no]._partfound[count] && !inJob.jobParts[no]._partdone[count]) { //jest ale nienaprawiony
                pfix = "0_";
            }
            if (!inJob.jobParts[no]._partfound[count]) { //nie wiemy go
                pfix = "1_";
            }           
            if (inJob.jobParts[no]._partfound[count] && inJob.jobParts[no]._partdone[count]) { //naprawiony
                pfix = "2_";
            }
            
            pfix += name;
            
            newInfoPartItem.name = pfix;
            
            count++;
        }
        
        (gui_orderInfoPartItem.transform.parent.GetComponent(typeof(UIDraggablePanel)) as UIDraggablePanel).ResetPosition();
        // The panel scroll is reset first so the re-laid-out list starts at the top.
        gui_orderInfoPartItem.Reposition();
    }
    
    /// <summary>
    /// Fills the detail panel for `jobs_cars[currentOrderInfoJob]`, showing the prices and done
    /// states from the last `CheckJob`, then builds the job part rows and shows the parts of the
    /// first one.
    /// </summary>
    public virtual void UpdateOrderGUI(){
        foreach(Transform t in gui_orderInfoJobPart.gameObject.transform){            
            Destroy(t.gameObject);
        }
        
        var infoJob = jobs_cars[currentOrderInfoJob] as Job;
        
        UITexture carTexture = gui_orderItem.transform.FindChild("carTexture").GetComponent(typeof(UITexture)) as UITexture;
        carTexture.mainTexture = GlobalData.Get().GetCarPrev(infoJob.carFile);

        UILabel carName = gui_orderItem.transform.FindChild("carName").GetComponent(typeof(UILabel)) as UILabel;
        carName.text = GlobalData.Get().GetCarName(infoJob.carFile);

        UISprite colorIcon = gui_orderItem.transform.FindChild("colorIcon").GetComponent(typeof(UISprite)) as UISprite;
        colorIcon.color = new Color (infoJob.carColor.r, infoJob.carColor.g, infoJob.carColor.b, 1.0f);
        
        NGUISendMessageOnClick_Int btnYes = gui_orderItem.transform.FindChild("YesButton").GetComponent(typeof(NGUISendMessageOnClick_Int)) as NGUISendMessageOnClick_Int;
        // The Yes button carries the index into `jobs_cars`, not into `jobs`.
        btnYes.SendMessageParam = currentOrderInfoJob;


		// Body Condition 
        UILabel kondycjatext = gui_orderItem.transform.FindChild("kondycjatext").GetComponent(typeof(UILabel)) as UILabel;
        // `globalCondition` is the job's target condition. It is shown as text, as the slider
        // value and as the bar colour.
        kondycjatext.text = Inventory.Get().ConvertConditionToText(infoJob.globalCondition);

        UISlider progressBar = gui_orderItem.transform.Find("Progress Bar").GetComponent(typeof(UISlider)) as UISlider;
        progressBar.sliderValue = infoJob.globalCondition;
        
        var progressBarForeGround = progressBar.transform.Find("Foreground").GetComponent(typeof(UISprite)) as UISprite;
        progressBarForeGround.color = Inventory.Get().GetPartColor(progressBar.sliderValue);

        var k = 0;
        UISprite spriteType = null;
        // paint sprites inside job for type
        foreach(var isj in infoJob.jobType){
        	spriteType = gui_orderItem.transform.FindChild("icon"+(k+1)).GetComponent(typeof(UISprite)) as UISprite;

            if (!isj){
                 var color = spriteType.color;
                 color.a = 0.25f;
                 spriteType.color = color;
            } else {
                 var color1 = spriteType.color;
                 color1.a = 1.0f;
                 spriteType.color = color1;
            }
            k++;
        }

        // The price labels show the totals `CheckJob` computed, each followed by the localized
        // currency label.
        gui_orderItem.transform.FindChild("spendprice").GetComponent<UILabel>().text = currentOrderSpendprice+" "+Localization.instance.Get("GUI_Waluta");
        gui_orderItem.transform.FindChild("taskbonusprice").GetComponent<UILabel>().text = currentOrderTaskbonusprice+" "+Localization.instance.Get("GUI_Waluta");
        gui_orderItem.transform.FindChild("jobbonusprice").GetComponent<UILabel>().text = currentOrderJobbonusprice+" "+Localization.instance.Get("GUI_Waluta");
        gui_orderItem.transform.FindChild("incomeprice").GetComponent<UILabel>().text = currentOrderIncomeprice+" "+Localization.instance.Get("GUI_Waluta");
        
        var count = 0;
        GameObject newOrderItem = null;
        string tempOrderJob = null;
        // One checkbox row per job part. The radio root makes the rows exclusive, the first row
        // starts checked, and a click sends its index to this GameObject to select that job part.
        foreach(var infoJobParts in infoJob.jobParts){
            newOrderItem = NGUITools.AddChild(gui_orderInfoJobPart.gameObject, jobPartPrefab);
            
			// Check if has easyMode
            (newOrderItem.transform.FindChild("desc").GetComponent(typeof(UILabel)) as UILabel).text = Localization.instance.Get(infoJobParts.desc);
            if(infoJobParts.easyMode)
            	(newOrderItem.transform.FindChild("desc").GetComponent(typeof(UILabel)) as UILabel).text += "\n"+"[FFB533]"+Localization.instance.Get("OD_EasyMode_Repair")+"[FFFFFF]";

            if (infoJobParts._done){
                tempOrderJob = "ok";
            }
            else{
                tempOrderJob = "no";
            }

            (newOrderItem.transform.FindChild("DoneSprite").GetComponent(typeof(UISprite)) as UISprite).spriteName = tempOrderJob;
            
            (newOrderItem.GetComponent(typeof(UICheckbox)) as UICheckbox).radioButtonRoot = gui_orderInfoJobPart.transform;
            if (count == 0) (newOrderItem.GetComponent(typeof(UICheckbox)) as UICheckbox).isChecked = true;
            (newOrderItem.GetComponent(typeof(NGUISendMessageOnClick_Int)) as NGUISendMessageOnClick_Int).obj = gameObject;
            (newOrderItem.GetComponent(typeof(NGUISendMessageOnClick_Int)) as NGUISendMessageOnClick_Int).SendMessageParam = count;
                        
            count++;
        }
        
        // Shows the parts of job part 0 so the list matches the checkbox checked above.
        UpdateOrderGUISelectJobPart(0 /* selected part */);
        gui_orderInfoJobPart.repositionNow=true;
    }
    
    /// <summary>
    /// Finds the accepted job whose `id` matches the loader's order connection. If none matches, it
    /// deletes the car, shows a message and returns false. Otherwise it stores the loader, rebuilds
    /// each job part's display arrays from the car's current state and recomputes every price and
    /// done flag, then returns true.
    /// </summary>
    public virtual bool CheckJob(CarLoader carLoader){
        var count = 0;
        var result = false;
        foreach(Job item in jobs_cars){
            if (item.id==carLoader.GetOrderConnection()){
                currentOrderInfoJob = count;
                result = true;
                break;
            }
            count++;
        }
        
        if (!result){
            Debug.Log("No car order info");
            carLoader.DeleteCar();
            GameScript.Get().InformationWindow("THERE WAS A PROBLEM READING CAR ORDER INFORMATION FROM SAVE. CAR WILL BE DELETED NOW SO YOU CAN PLAY A GAME",false);
            return false;
        }
        // Later GUI, marking and finish calls act on this loader until `CheckJob` runs again.
        currentOrderCarLoader = carLoader; // let to check car from order confirmation window
        
        var my_job = jobs_cars[currentOrderInfoJob] as Job;
                
        currentOrderSpendprice = 0;
        currentOrderTaskbonusprice = 0;
        currentOrderJobbonusprice = 0;
        currentOrderIncomeprice = 0;
        // The order counts as done until any job part fails.
        currentOrderJobeDone = true;
        
        var carParts = carLoader.GetRoot().GetComponentsInChildren(typeof(PartScript));
        Debug.Log("Check parts count : "+carParts.Length);
        
        var price = 0;
        
        // For each job part, `price` collects the value of its repaired items, and `result` stays
        // true only if every item passes.
        foreach(var x in my_job.jobParts){
            price = 0;
            result = true;
            
            // The arrays are rebuilt on every check and sized to `partList`. Oil and paint jobs
            // grow them by one extra row below.
            x._partdone = new bool[x.partList.Count];
            x._partfound = new bool[x.partList.Count];
            x._name = new string[x.partList.Count];
            
            count = 0;
            // Body jobs are skipped here because their `partList` holds panel numbers, which the
            // body branch below handles.
            if (x.type != 5){
                foreach (var i in x.partList){
                    
                    // An index outside the component array is skipped without advancing `count`,
                    // so later parts fill the earlier slots and the last slot keeps its default
                    // values.
                    if (i >= carParts.Length) { Debug.LogWarning("ponad dlugosc"); continue; }
                    
                    var partScript = carParts[i] as PartScript;
                    
                    x._name[count] = Inventory.Get().GetItemText(partScript.GetID());
                    
                    // A part passes when `IsRepaired` accepts it against the job's target
                    // condition. It then adds its item price times its condition, truncated: price
                    // 200 at condition 0.9 adds 180.
                    if (partScript.IsRepaired(my_job.globalCondition)){
                        x._partdone[count] = true;
                        var p = (int)(Inventory.Get().GetItemPrice(partScript.GetID())*partScript.GetCondition());
                        currentOrderSpendprice += p;
                        price += p; 
                    }else{
                        x._partdone[count] = false;
                        result = false;
                    }
                    
                    // Found and done are tracked separately, so a repaired part can still appear
                    // unexamined.
                    if (partScript.IsExamined()){
                        x._partfound[count] = true;
                    }else{
                        x._partfound[count] = false;
                    }
                    
                    count++;
                }
            }
            
            // The engine oil job gets one extra row. It passes when oil level is above 0.65 and
            // oil condition is above 0.7, and it is worth a flat 50. `GenerateJob` sets oil
            // condition to 0.3 or less, so the player must change the oil to pass.
            if (x.type == 0 && x.subtype==3){
                System.Array.Resize(ref x._name, x._name.Length+1);
                System.Array.Resize(ref x._partdone, x._partdone.Length+1);                
                System.Array.Resize(ref x._partfound, x._partfound.Length+1);                
                
                //Edit for engine oil
                x._partfound[count] = true;
                x._name[count] = Localization.instance.Get("OD_Engine_Oil_OnList");

                if (currentOrderCarLoader.GetOilLevel() > 0.65f && currentOrderCarLoader.GetOilCondition() > 0.7f){
                    x._partdone[count] = true;
                    currentOrderSpendprice += 50; 
                    price += 50;
                }else{
                    x._partdone[count] = false;
                    result = false;
                }
            }
            else if (x.type == 5 && x.subtype==0){ 
                foreach (var i in x.partList){
                    var cCarPart = currentOrderCarLoader.GetCarPart(i);

                    // Sometimes cCarPart.handle is null
                    if(cCarPart.handle == null) continue;
                    
                    var id = currentOrderCarLoader.GetBodyPartID(i);
                      
                    x._partfound[count] = true;
                    x._name[count] = Localization.instance.Get(currentOrderCarLoader.GetPartCodeFromNumber(i));
                    
                    if (!cCarPart.unmounted && cCarPart.condition >= my_job.globalCondition && cCarPart.tunedID == -1){
                        x._partdone[count] = true;
                        
                        var pk = (int)(InventoryBody.Get().GetItemPrice(id)*cCarPart.condition);
                        currentOrderSpendprice += pk;
                        price += pk;
                    }else{
                        x._partdone[count] = false;
                        result = false;
                    }       
                    count++;
                }
            } else if (x.type == 5 && x.subtype==1){ 
                // The paint job gets one extra row that passes only when the car colour alpha is
                // exactly 1. `GenerateJob` stores paint condition in that alpha, so a job with
                // alpha 0.18 must be repainted to pass; this row is worth a flat 500.
                System.Array.Resize(ref x._name, x._name.Length+1);
                System.Array.Resize(ref x._partdone, x._partdone.Length+1);                
                System.Array.Resize(ref x._partfound, x._partfound.Length+1);                
                
                //Edit for Paint                  
                x._partfound[count] = true;
                x._name[count] = Localization.instance.Get("OD_Body_PaintOriginal_OnList");

                if (currentOrderCarLoader.color.a==1){
                    x._partdone[count] = true;
                    currentOrderSpendprice += 500; 
                    price += 500;
                }else{
                    x._partdone[count] = false;
                    result = false;
                }
            }
            
            // A fully done job part earns half its value as a task bonus, for example 190 for a
            // part worth 380. Any failing part clears `currentOrderJobeDone`.
            x._done = result;
            if (result) currentOrderTaskbonusprice += (int)(price*0.5f);
            else currentOrderJobeDone = false;
        }
        
        // The job bonus is half the total spend and is paid only when every part passed. For
        // example, spend 1000 with task bonuses of 500 and a job bonus of 500 gives an income of
        // 2000.
        if (currentOrderJobeDone) currentOrderJobbonusprice = (int)(currentOrderSpendprice*0.5f);
        currentOrderIncomeprice = currentOrderSpendprice+currentOrderTaskbonusprice+currentOrderJobbonusprice;
        
        return true;
    }

    /// <summary>
    /// Compares the current average condition of parts outside the order with the baseline taken
    /// when the car arrived. A drop of more than 0.005 shows a message and returns true, which
    /// stops `AskFinishOrder`. For example, a baseline of 0.62 and a current value of 0.61 fails,
    /// because 0.61 &lt; 0.615.
    /// </summary>
    public virtual bool CheckScam(CarLoader carLoader){
        var job_carinfo = jobs_cars[currentOrderInfoJob] as Job;
        
        Debug.Log("checkScam parts checkscam : "+GetOtherPartsCondition(carLoader, job_carinfo)+" when arrived "+job_carinfo.otherPartsCondition);
        if (GetOtherPartsCondition(carLoader, job_carinfo) < job_carinfo.otherPartsCondition - 0.005f){
            GameScript.Get().InformationWindow("GUI_SamochodGorszyStan", false);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Averages the condition of every part not listed in a non-body job part. Unmounted parts
    /// still count in the divisor but add 0, so removing parts lowers the result.
    /// </summary>
    public virtual float GetOtherPartsCondition(CarLoader carLoader, Job job){
        var carParts = carLoader.GetRoot().GetComponentsInChildren(typeof(PartScript));
        var count = 0;
        var total = 0.0f;
        
        PartScript my_partscript;
        var i = 0;
        var found = false;
        
        foreach(var lelek in carParts){
            my_partscript = lelek as PartScript;            
            // `IndexOf` gives the part's position in the same component order that `partList`
            // indices refer to.
            i = System.Array.IndexOf(carParts, lelek);
            
            found = false;  
            
            foreach(var jb in job.jobParts)
                foreach(var zParts in jb.partList){
                    // A body job's list holds panel numbers, not part indices.
                    if (zParts == i && jb.type != 5) found = true;
                }
                
            // Parts in any job part but a body job are excluded, so only the parts the customer did
            // not ask about go into the average.
            if (found) continue;    
                
            // The divisor counts every part that is not in the order, mounted or not.
            count++;
            if (!my_partscript.IsUnmounted())
                total += my_partscript.GetCondition();
        }
        
        total /= count;
        return total;
    }

    /// <summary>
    /// Damages random body panels for a body job. `i` counts every panel, including those without a
    /// handle, so the numbers stored in `partList` match the `GetCarPart` numbering used by
    /// `CheckJob`.
    /// </summary>
    public virtual void GenerateBodyParts(CarLoader carLoader, JobPart jobPart, float minCondition){
        var i = 0;  // body part counter
        var j = 0;  // faulty body part counter    
        foreach(var bodyPart in carLoader.GetParts()){
            if (bodyPart.handle == null){
                i++;    
                continue;
            }
            
            // Panels 14, 15, 18, 19 and 20 are never chosen here.
            switch(i){
            case 14: case 15: 
            case 18: case 19:
            case 20:
                    break;
            default:
            
            // A roll of 61 to 100 picks the panel, which is a 40 % chance.
            var percentage = Random.Range(1,101);
            if (percentage>60){
                // The new condition lies between 0.45 and 0.05 below the target, clamped to 0–1.
                // With a target of 0.7 it falls in 0.25–0.65, which is below the threshold
                // `CheckJob` requires.
                bodyPart.condition = Mathf.Clamp01(Random.Range(minCondition-0.45f,minCondition-0.05f));
                jobPart.partList.Add(i);
                jobPart.partsCount++;
                j++;
            }
            break;
            }
            i++;
        }

        // If no panel was picked, random panels 1 to 13 are tried until one with a handle is
        // found, so a body job always lists at least one panel. This path does not clamp the
        // condition.
        while (j==0) //jak nie chwyci nic to backup
        {
            Debug.Log("backup in!");
            var ri = Random.Range(1,14);
            if(carLoader.GetCarPart(ri).handle != null){
                carLoader.GetCarPart(ri).condition = Random.Range(minCondition-0.45f,minCondition-0.05f);
                jobPart.partList.Add(ri);
                jobPart.partsCount++;
                j++;
            }       
        }

        // Applies the changed panel conditions through the loader.
        carLoader.UpdateCarBodyParts();
    }
    
    /// <summary>
    /// Collects the indices of parts whose inventory item can have fault `faultNo` and damages
    /// `perc` percent of them, at least one. Each chosen part gets a condition of 0 to 0.3, is
    /// examined when `easyMode` is set, and its index is added to `partList`.
    /// </summary>
    public virtual void GeneratePart(Component[] parts, int faultNo, int perc, JobPart jobPart, bool easyMode){
        perc = Mathf.Clamp(perc,0,100);
        
        var listFoundedPartsID= new List<int>();
        
        var count = 0;
        foreach(var lelek in parts){            
            if (Inventory.Get().GetItemFault((lelek as PartScript).GetID(), faultNo)) listFoundedPartsID.Add(count);
            count++;
        }
        
        var foundPartsCount = listFoundedPartsID.Count;
        
        // Integer arithmetic: 12 candidates at 25 % gives 3 shots, and 3 candidates at 20 % gives
        // 0, which is raised to 1.
        var shoots = foundPartsCount*perc/100;
        if (shoots<1) shoots =1;
        
        Debug.Log("FaultNo:"+faultNo+" Count:"+foundPartsCount+" Strzelam:"+shoots+" Perc:"+perc);
        
        // With no candidate parts the job part keeps an empty list.
        if (foundPartsCount==0) {
            Debug.LogWarning("no parts to shot at");
            return;
        }
        
        
        // `count2` counts draws that hit an already chosen part. After 100 such draws one shot is
        // dropped and the counter resets, so the loop still ends when luck runs against it.
        var count2 = 0; // failsafe
        while(shoots>0){
            var rr = Random.Range(0,foundPartsCount);
            if (jobPart.partList.Contains(listFoundedPartsID[rr])){
                if (++count2>100) { //failsafe
                    Debug.LogWarning("NoLuck Timeout!");
                    count2 = 0;
                    shoots--; 
                }
            }else{
                var lelek = parts[listFoundedPartsID[rr]] as PartScript;
                lelek.SetCondition(Random.Range(0,0.3f));
                
                // In easy mode the damaged part is already examined, so the player does not have
                // to find it.
                if(easyMode)lelek.Examine(true);
                
                jobPart.partList.Add(listFoundedPartsID[rr]);
                jobPart.partsCount++;

                shoots--;
            }
        }
    }
   
    /// <summary>
    /// Applies the damage for an accepted job to the loaded car. It sets a target condition, raises
    /// every part to just above it and then breaks the parts or panels each job part calls for,
    /// with fault counts scaled by the job's level.
    /// </summary>
    public virtual void GenerateJob(CarLoader carLoader, Job job){
    	// The level is derived the same way as in `PreGenerateJob`; for example, forXP 3500 gives
    	// level 3 and a multiplier of 1.2.
    	var currentXpLevel = (job.forXP+1)/1000;
    	
        var changeChance = 1.0f;

        if (currentXpLevel == 0) {
			// Beginner
			changeChance = 0.5f;
		} else if (currentXpLevel == 1) {
			changeChance = 0.75f;
		} else if (currentXpLevel == 2) {
			changeChance = 1.0f;
		} else if (currentXpLevel == 3) {
			changeChance = 1.2f;
		} else if (currentXpLevel == 4) {
			changeChance = 1.35f;
		} else if (currentXpLevel == 5) {
			changeChance = 1.5f;
		} else if (currentXpLevel == 6) {
			changeChance = 1.6f;
		} else if (currentXpLevel == 7) {
			changeChance = 1.8f;
		} else {
			changeChance = 2.0f;
		}

		Debug.Log("chance mod "+changeChance);
        
        var j = 0;
        
        var carParts = carLoader.GetRoot().GetComponentsInChildren(typeof(PartScript));
        
        Debug.Log("Generate job parts count : "+carParts.Length);
        // The target condition is drawn from the range the loader supplies for this car, and
        // `CheckJob` compares repairs against it.
        job.globalCondition = Random.Range(carLoader.GetGlobalCondition().x, carLoader.GetGlobalCondition().y);
        // The colour alpha holds paint condition from here on; only a full alpha of 1 passes the
        // paint check.
        job.carColor.a = job.globalCondition;
        
        // Every part starts 0 to 0.1 above the target, so only the parts damaged below fall short
        // of it.
        foreach (PartScript temppart in carParts) temppart.SetCondition(job.globalCondition + Random.Range(0,0.1f));

        // Each percentage uses an integer `Random.Range` with an exclusive upper bound, scaled by
        // the multiplier and truncated. At multiplier 1.2, a draw of 10–19 becomes 12–22 %.
        // `GeneratePart` clamps results above 100 %.
        for (j=0; j<job.jobParts.Length; j++){
            var ed = job.jobParts[j].easyMode;
            // A fresh list per job part, so only indices damaged for this car are stored.
            job.jobParts[j].partList = new List<int>();

            if (job.jobParts[j].type == 0){
                if (job.jobParts[j].subtype == 0) GeneratePart(carParts, 0,(int)(Random.Range(10,20) * changeChance),job.jobParts[j],ed);
                if (job.jobParts[j].subtype == 1) GeneratePart(carParts, 1,(int)(Random.Range(30,40) * changeChance),job.jobParts[j],ed);
                if (job.jobParts[j].subtype == 2) GeneratePart(carParts, 2,(int)(Random.Range(0,10) * changeChance),job.jobParts[j],ed);
                if (job.jobParts[j].subtype == 3){ //oil
                        // The oil job sets oil condition to at most 0.3, below the 0.7 that
                        // `CheckJob` requires, and every matching part is damaged and
                        // pre-examined.
                        carLoader.SetOilLevelAndCondition(UnityEngine.Random.Range(0.3f, 0.8f), UnityEngine.Random.Range(0.0f, 0.3f));
                        GeneratePart(carParts, 3, 100, job.jobParts[j],true);
                }
                // These subtypes always damage all matching parts and pre-examine them, whatever
                // the job part's easy-mode flag says.
                if (job.jobParts[j].subtype == 4) GeneratePart(carParts, 4,100,job.jobParts[j],true);
                if (job.jobParts[j].subtype == 5) GeneratePart(carParts, 5,100,job.jobParts[j],true);
                if (job.jobParts[j].subtype == 6){
                    GeneratePart(carParts, 6, (int)(Random.Range(0,10) * changeChance),job.jobParts[j],ed);
                }
            }
            else if (job.jobParts[j].type == 1){
                if (job.jobParts[j].subtype == 0) GeneratePart(carParts, 7,(int)(Random.Range(10,20) * changeChance),job.jobParts[j],ed);
                if (job.jobParts[j].subtype == 1) GeneratePart(carParts, 8,(int)(Random.Range(30,40) * changeChance),job.jobParts[j],ed);
                if (job.jobParts[j].subtype == 2) GeneratePart(carParts, 9,(int)(Random.Range(10,20) * changeChance),job.jobParts[j],ed);
            }
            else if (job.jobParts[j].type == 2){
                if (job.jobParts[j].subtype == 0) GeneratePart(carParts, 10,(int)(Random.Range(30,50) * changeChance),job.jobParts[j],ed);
            }       
            else if (job.jobParts[j].type == 3){
                if (job.jobParts[j].subtype == 0) GeneratePart(carParts, 11,(int)(Random.Range(30,50) * changeChance),job.jobParts[j],ed);
            }               
            else if (job.jobParts[j].type == 4){
                if (job.jobParts[j].subtype == 0) GeneratePart(carParts, 12,(int)(Random.Range(20,50) * changeChance),job.jobParts[j],ed);
                if (job.jobParts[j].subtype == 1) GeneratePart(carParts, 14,(int)(Random.Range(10,20) * changeChance),job.jobParts[j],ed); //Unit something is wrong
                // `Range(100,100)` returns 100; after scaling, the value is clamped to 100 in
                // `GeneratePart`, so every clutch candidate is damaged.
                if (job.jobParts[j].subtype == 2) GeneratePart(carParts, 13,(int)(Random.Range(100,100) * changeChance),job.jobParts[j],ed); //Clutch is crushed auto
            }
            
            if (job.jobParts[j].type == 5){
                if (job.jobParts[j].subtype == 0) GenerateBodyParts(carLoader,job.jobParts[j], job.globalCondition);
                // Paint job: the alpha condition is cut to 30 %, for example from 0.6 to 0.18.
                if (job.jobParts[j].subtype == 1) job.carColor.a *= 0.3f;
            }       
        }
    }
    
    /// <summary>
    /// Accepts offer `i`. If no loader is free or the middle area is occupied, it unfreezes the
    /// player, shows a message and stops. Otherwise it blocks pausing, fades to black, loads the
    /// car, damages it, records the baseline, moves the job to the accepted list, saves and fades
    /// back in.
    /// </summary>
    public virtual IEnumerator TakeJob(int i){
        Debug.Log("TakeJob "+i);
        orderTimer = 0;
        nextOrderTime = 30.0f;
        
        Job job = jobs[i] as Job;

        // -1 means every car loader is in use.
        int freeLoader = GameScript.Get().FindFreeCarLoader();
        if (freeLoader == -1){
            GameScript.Get().FreezePlayer(false);
            GameScript.Get().InformationWindow("GUI_CarsLimitInGarage",false);
            yield break;
        }

        if (middleBlocker.objectsInside > 0)
        {
            GameScript.Get().FreezePlayer(false);
            GameScript.Get().InformationWindow("GUI_ObjMiddle",false);
            yield break;
        }

        // Black Screen And Blocker
        GameScript.Get().BlockPausing(true);
        // The one-second fade matches the wait below, so the car loads behind a black screen.
        ScreenFader.Get().FadeToBlack(1.0f);
        ScreenFader.Get().SetFaderLabel(GlobalData.loadingText+"\n"+GlobalData.Get().GetCarName(job.carFile));
        yield return new WaitForSeconds(1.0f);

        CarLoader carLoader = GameScript.Get().GetSceneLoader(freeLoader);
        carLoader.ChangePosition(2); // outside garage
        carLoader.SetCustomerCar(true,freeLoader); 
        StartCoroutine(carLoader.LoadCar(job.carFile));
        while(!carLoader.IsCarLoaded()) yield return null;
        // After `IsCarLoaded` reports true, one more frame is waited before the car is placed.
        yield return new WaitForEndOfFrame();
        
        carLoader.PlaceAtPosition();    
        
        // Oil starts healthy at 0.7 to 1 for every car; `GenerateJob` lowers it only for oil jobs.
        carLoader.SetOilLevelAndCondition(Random.Range(0.7f, 1f), Random.Range(0.7f, 1f));
         
        // The loader slot becomes the job's id, which `CheckJob` matches against the loader's
        // order connection.
        job.id = freeLoader; 
        
        GenerateJob(carLoader, job);
        
        // The baseline is measured after the damage, so `CheckScam` compares against the car as it
        // arrived.
        job.otherPartsCondition = GetOtherPartsCondition(carLoader, job);

        Debug.Log("other parts gen : "+job.otherPartsCondition);

        /* add to finishList + save */
        jobs_cars.Add(job);
        // The job is added to the accepted list before it is removed from the offers; `i` is the
        // position captured when the coroutine started.
        jobs.RemoveAt(i);
        GlobalData.jobs = jobs.length;
        
        // The colour, including the alpha paint condition, is applied by a coroutine that starts
        // without being waited for.
        StartCoroutine(carLoader.SetCarColor(job.carColor));
        
        // Saves with the job already moved to the accepted list.
        GlobalData.Get().SaveGame();
        GameScript.Get().FreezePlayer(false);
        ScreenFader.Get().FadeToScreen(1.0f);
        GameScript.Get().BlockPausing(false);
    }

    /// <summary>
    /// Checks the current car in order: all parts bolted, body present, oil present and no scam. It
    /// finishes at once when every job part is done, otherwise it asks the player to confirm
    /// finishing an incomplete order. Only the direct path increments the completed-jobs statistic.
    /// </summary>
    public virtual void AskFinishOrder(){
    	if(!currentOrderCarLoader.CheckCarPartsBolts()) {
		    string orderInfoPartsText = Localization.instance.Get("GUI_SamochodNiezlozony");
			orderInfoPartsText += "\n[FFB533]";
			orderInfoPartsText += Localization.instance.Get("MissingPart")+" "+Inventory.Get().GetItemText(currentOrderCarLoader.GetMissingPartID());
			orderInfoPartsText += "[FFFFFF]";
		        
		    GameScript.Get().InformationWindowNoLocal(orderInfoPartsText, false);
			return;
        }

        if (!currentOrderCarLoader.CheckIfHaveBody()) {
            GameScript.Get().InformationWindow("GUI_SamochodBezBody",false);
            return;
        }

        if (!GameScript.Get().CheckCarHaveOil(currentOrderCarLoader)) return;

        // Check For Scam (some parts were damaged before mounting)
        if(CheckScam(currentOrderCarLoader)==true) return;
                
        if (currentOrderJobeDone){ // whole task done, finish now
            FinishOrder();
            GlobalData.Stats_JobsCompletted++;     
            return;
        }
        
        GameScript.Get().AskWindow("GUI_Order_FinishUncompleteJob", new UIEventListener.VoidDelegate(FinishOrderYes), true, false);
    }
    
    /// <summary>
    /// Confirmation callback: it closes the dialog, then finishes with whatever income `CheckJob`
    /// last computed.
    /// </summary>
    public virtual void FinishOrderYes(GameObject go){
        GameScript.Get().CancelWindow(go);
        FinishOrder();
    }

    /// <summary>
    /// Pays the income from the last `CheckJob`, shows the money popup, removes the accepted job
    /// and deletes its car.
    /// </summary>
    public virtual void FinishOrder(){
        
        GlobalData.AddMoney(currentOrderIncomeprice);
        GlobalData.Stats_MoneyIncome += currentOrderIncomeprice;
        
        StartCoroutine(PopUpSystem.Get().MoneyReceived(currentOrderIncomeprice));
    
        // XP is granted only when every job part passed.
        if (currentOrderJobeDone) GlobalData.xp += 100;
        
        jobs_cars.RemoveAt(currentOrderInfoJob);
        currentOrderCarLoader.DeleteCar();        
        GameScript.Get().ShowOrderInfo();
        GameScript.Get().GarageOnFoot();
    }
    
    /// <summary>
    /// Writes one tagged value per field under a per-profile path, such as tag "job0jobparts1desc".
    /// Counts are written first so the loader knows how many entries to read. The per-part display
    /// arrays are not saved; `CheckJob` rebuilds them from the car.
    /// </summary>
    public virtual void SaveJobsToFile(){        
        var path = "profile"+GameSettings.selectedProfile.ToString()+"/"+"jobs";
        
        var encryption = ""; 
        
        var job = null as Job;
        
        var i=0;
        var j=0;
        
        // The offer timer is saved too, so the countdown resumes where it was.
        ES2.Save(orderTimer, path+"?tag=orderTimer"+encryption);
        ES2.Save(nextOrderTime, path+"?tag=nextOrderTime"+encryption);
        
        ES2.Save(jobs.length, path+"?tag=jobsCount"+encryption);
        ES2.Save(jobs_cars.length, path+"?tag=jobsCarsCount"+encryption);
        
        var prefix = "job";
        Debug.Log("save jobs : "+jobs.length);
        // Pending offers and accepted jobs use the same layout and differ only in the tag prefix
        // "job" or "jobcar".
        for (i=0; i<jobs.length; i++){
            job = jobs[i] as Job;
            ES2.Save(job.id, path+"?tag="+prefix+i.ToString()+"id"+encryption);
            ES2.Save(job.forXP, path+"?tag="+prefix+i.ToString()+"forXP"+encryption);
            ES2.Save(job.globalCondition, path+"?tag="+prefix+i.ToString()+"globalCondition"+encryption);
            ES2.Save(job.otherPartsCondition, path+"?tag="+prefix+i.ToString()+"otherPartsCondition"+encryption);
            ES2.Save(job.carFile, path+"?tag="+prefix+i.ToString()+"carFile"+encryption);
            ES2.Save(job.carColor, path+"?tag="+prefix+i.ToString()+"carColor"+encryption);
            ES2.Save(job.jobType, path+"?tag="+prefix+i.ToString()+"jobType"+encryption);
            ES2.Save(job.jobSubType, path+"?tag="+prefix+i.ToString()+"jobSubType"+encryption);
            ES2.Save(job.jobPartsCount, path+"?tag="+prefix+i.ToString()+"jobPartsCount"+encryption);
            
            for (j=0; j<job.jobParts.Length; j++){
                ES2.Save(job.jobParts[j].type, path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"type"+encryption);
                ES2.Save(job.jobParts[j].subtype, path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"subtype"+encryption);
                ES2.Save(job.jobParts[j].partsCount, path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"partsCount"+encryption);
                
                // A null `partList` writes no tag at all; the loader checks whether the tag exists
                // before reading.
                if(job.jobParts[j].partList != null)
                    ES2.Save(job.jobParts[j].partList, path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"partPath"+encryption); 
                
                ES2.Save(job.jobParts[j].desc, path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"desc"+encryption);
                ES2.Save(job.jobParts[j].easyMode, path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"easyMode"+encryption);
            }
        }

        prefix = "jobcar";
        Debug.Log("save jobcar : "+jobs_cars.length);
        for (i=0; i<jobs_cars.length; i++){
            job = jobs_cars[i] as Job;
            ES2.Save(job.id, path+"?tag="+prefix+i.ToString()+"id"+encryption);
            ES2.Save(job.forXP, path+"?tag="+prefix+i.ToString()+"forXP"+encryption);
            ES2.Save(job.globalCondition, path+"?tag="+prefix+i.ToString()+"globalCondition"+encryption);
            ES2.Save(job.otherPartsCondition, path+"?tag="+prefix+i.ToString()+"otherPartsCondition"+encryption);
            ES2.Save(job.carFile, path+"?tag="+prefix+i.ToString()+"carFile"+encryption);
            ES2.Save(job.carColor, path+"?tag="+prefix+i.ToString()+"carColor"+encryption);
            ES2.Save(job.jobType, path+"?tag="+prefix+i.ToString()+"jobType"+encryption);
            ES2.Save(job.jobSubType, path+"?tag="+prefix+i.ToString()+"jobSubType"+encryption);
            ES2.Save(job.jobPartsCount, path+"?tag="+prefix+i.ToString()+"jobPartsCount"+encryption);
            
            for (j=0; j<job.jobParts.Length; j++){
                ES2.Save(job.jobParts[j].type, path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"type"+encryption);
                ES2.Save(job.jobParts[j].subtype, path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"subtype"+encryption);
                ES2.Save(job.jobParts[j].partsCount, path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"partsCount"+encryption);
                
                if(job.jobParts[j].partList != null)
                    ES2.Save(job.jobParts[j].partList, path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"partPath"+encryption); 
                
                ES2.Save(job.jobParts[j].desc, path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"desc"+encryption);
                ES2.Save(job.jobParts[j].easyMode, path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"easyMode"+encryption);
            }
        }
    }
    
    /// <summary>
    /// Rebuilds both lists from the saved tags, but only when the profile's jobs file exists;
    /// otherwise the lists are left unchanged. `GlobalData.jobs` is refreshed in both cases.
    /// </summary>
    public virtual void LoadJobsFromFile(){                
        
        var path = "profile"+GameSettings.selectedProfile.ToString()+"/"+"jobs";
        
        var encryption = "";    
        if (ES2.Exists(path)){
            // Both lists are emptied first so loading does not add to jobs already in memory.
            jobs.Clear();
            jobs_cars.Clear();
                    
            var job = null as Job;
            
            var i=0;
            var j=0;
            
            orderTimer = ES2.Load<float>(path+"?tag=orderTimer"+encryption);
            nextOrderTime = ES2.Load<float>(path+"?tag=nextOrderTime"+encryption);
            
            var jobsCount = ES2.Load<int>(path+"?tag=jobsCount"+encryption);
            var jobsCarsCount = ES2.Load<int>(path+"?tag=jobsCarsCount"+encryption);
            
            var prefix = "job";
            // Reads only up to the saved counts, so tags left from earlier, longer saves are
            // ignored.
            for (i=0; i<jobsCount; i++){
                job = new Job();             
                job.id = ES2.Load<int>(path+"?tag="+prefix+i.ToString()+"id"+encryption);
                job.forXP = ES2.Load<int>(path+"?tag="+prefix+i.ToString()+"forXP"+encryption);
                job.globalCondition = ES2.Load<float>(path+"?tag="+prefix+i.ToString()+"globalCondition"+encryption);
                job.otherPartsCondition = ES2.Load<float>(path+"?tag="+prefix+i.ToString()+"otherPartsCondition"+encryption);
                job.carFile = ES2.Load<string>(path+"?tag="+prefix+i.ToString()+"carFile"+encryption);
                job.carColor = ES2.Load<Color>(path+"?tag="+prefix+i.ToString()+"carColor"+encryption);
                job.jobType = ES2.LoadArray<bool>(path+"?tag="+prefix+i.ToString()+"jobType"+encryption);
                job.jobSubType = ES2.Load2DArray<bool>(path+"?tag="+prefix+i.ToString()+"jobSubType"+encryption);
                job.jobPartsCount = ES2.Load<int>(path+"?tag="+prefix+i.ToString()+"jobPartsCount"+encryption);
                // The part array is sized from the saved count and must match the number of part
                // entries written.
                job.jobParts = new JobPart[job.jobPartsCount];

                for (j=0; j<job.jobParts.Length; j++){
                    job.jobParts[j] = new JobPart();
                    job.jobParts[j].type = ES2.Load<int>(path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"type"+encryption);
                    job.jobParts[j].subtype = ES2.Load<int>(path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"subtype"+encryption);
                    // When the `partPath` tag is absent, `partList` stays null.
                    job.jobParts[j].partsCount = ES2.Load<int>(path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"partsCount"+encryption);
                    //Fix older saves "problem with body gens"
                    if (ES2.Exists(path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"partPath"+encryption))
                        job.jobParts[j].partList = ES2.LoadList<int>(path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"partPath"+encryption); 
                    job.jobParts[j].desc = ES2.Load<string>(path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"desc"+encryption);
                    job.jobParts[j].easyMode = ES2.Load<bool>(path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"easyMode"+encryption);
                }
                jobs.Add(job);
            }
    
            prefix = "jobcar";
            // Accepted jobs are read with the same layout under the "jobcar" prefix.
            for (i=0; i<jobsCarsCount; i++){
                job = new Job();             
                job.id = ES2.Load<int>(path+"?tag="+prefix+i.ToString()+"id"+encryption);
                job.forXP = ES2.Load<int>(path+"?tag="+prefix+i.ToString()+"forXP"+encryption);
                job.globalCondition = ES2.Load<float>(path+"?tag="+prefix+i.ToString()+"globalCondition"+encryption);
                job.otherPartsCondition = ES2.Load<float>(path+"?tag="+prefix+i.ToString()+"otherPartsCondition"+encryption);
                job.carFile = ES2.Load<string>(path+"?tag="+prefix+i.ToString()+"carFile"+encryption);
                job.carColor = ES2.Load<Color>(path+"?tag="+prefix+i.ToString()+"carColor"+encryption);
                job.jobType = ES2.LoadArray<bool>(path+"?tag="+prefix+i.ToString()+"jobType"+encryption);
                job.jobSubType = ES2.Load2DArray<bool>(path+"?tag="+prefix+i.ToString()+"jobSubType"+encryption);
                job.jobPartsCount = ES2.Load<int>(path+"?tag="+prefix+i.ToString()+"jobPartsCount"+encryption);
                job.jobParts = new JobPart[job.jobPartsCount];
                
                for (j=0; j<job.jobParts.Length; j++){
                    job.jobParts[j] = new JobPart();
                    job.jobParts[j].type = ES2.Load<int>(path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"type"+encryption);
                    job.jobParts[j].subtype = ES2.Load<int>(path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"subtype"+encryption);
                    job.jobParts[j].partsCount = ES2.Load<int>(path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"partsCount"+encryption);
                    //Fix older saves "problem with body gens"
                    if (ES2.Exists(path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"partPath"+encryption))
                        job.jobParts[j].partList = ES2.LoadList<int>(path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"partPath"+encryption); 
                    job.jobParts[j].desc = ES2.Load<string>(path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"desc"+encryption);
                    job.jobParts[j].easyMode = ES2.Load<bool>(path+"?tag="+prefix+i.ToString()+"jobparts"+j.ToString()+"easyMode"+encryption);
                }

                jobs_cars.Add(job);
            }
        }
        
        GlobalData.jobs = jobs.length;
    }

    /// <summary>
    /// Does nothing until `GlobalData` reports loaded. With fewer than four offers pending, the
    /// timer runs while no tutorial window is open, and once it passes the threshold a new offer is
    /// generated and the threshold becomes 30 s.
    /// </summary>
    public virtual void Update() {
    	if(!GlobalData.Get().isLoaded()) return;
        
        if (GlobalData.jobs<4 && !GameScript.Get().GetShowTutorialWindow()) orderTimer += Time.deltaTime;

        if (GlobalData.jobs<4 && orderTimer>nextOrderTime){
            GenerateNewJob();
            orderTimer = 0;
            nextOrderTime = 30.0f;
        }
    }

    /// <summary>
    /// Counts the pending offers the player's XP already allows.
    /// </summary>
    public virtual int CheckHowMuchJobsForMyXP(){
    	var i = 0;
    	foreach(Job job in jobs){
    		if(job.forXP <= GlobalData.xp) i++;
    	}
    	return i;
    }

    /// <summary>
    /// Counts the locked offers, those built for more XP than the player has.
    /// </summary>
    public virtual int CheckHowMuchJobsOverMyXP(){
    	var i = 0;
    	foreach(Job job in jobs){
    		if(job.forXP > GlobalData.xp) i++;
    	}
    	return i;
    }

    /// <summary>
    /// Keeps at least two acceptable offers: with fewer than that, the new offer is built at the
    /// player's XP. Otherwise it is built above it, at +3000 when a locked offer already exists and
    /// at +1500 when none does. For example, at xp 2000 with two acceptable offers and none locked,
    /// the call becomes `PreGenerateJob(3500)`, a level-3 offer that stays locked for now.
    /// </summary>
    public virtual void GenerateNewJob() {
    	Debug.Log("Generate New Job");

    	var minAllowedForXP = 2;
    	var checkHowMuchJobsForMyXP = CheckHowMuchJobsForMyXP();

    	orderPhoneSfx.Play();
    	
    	if(checkHowMuchJobsForMyXP <= minAllowedForXP - 1){
    		PreGenerateJob(GlobalData.xp);
    	}else{
    		// Check if there is a job above my xp
    		if(CheckHowMuchJobsOverMyXP() > 0){
    			PreGenerateJob(GlobalData.xp+3000);
    		}else{
    			PreGenerateJob(GlobalData.xp+1500);	
    		}
    	}

        // The cards are rebuilt even when `PreGenerateJob` added nothing.
        UpdateOrdersGUI();
    }
}
