/*
 * Runs several GameScript coroutines as explicit state machines: mounting a chosen body part,
 * examining a car with a tool and listing the results, raising and lowering the tablet, showing a
 * car's value and part list, starting a test drive, moving a parked car into the garage, and
 * forwarding an oil-drain routine. Each generator class stores the arguments, and its
 * GetEnumerator builds a fresh enumerator holding copies of them. Most MoveNext methods branch on
 * _state: the first call runs the default branch, Yield or YieldDefault store the state to resume
 * at, and state 1 or a false return ends the routine. Most enumerators read and write shared
 * fields of the owning GameScript, such as IOMouseOverCarLoader, the camera and raycast blocks,
 * the pause block and the GUI grids. Where a grid is refilled, its old rows are destroyed first
 * and one end-of-frame wait passes before new rows are added.
 */
using UnityEngine;
using System.Collections;
using System;


public partial class GameScript : MonoBehaviour {

		/// <summary>
		/// Returns a new enumerator on each call. Its first step works out the part key and slot ID
		/// and opens the mount selection; later steps poll the player's choice once per frame.
		/// </summary>
		public virtual IEnumerator PutOnBodyPart()
		{
			return new di(this).GetEnumerator();
		}

		internal sealed partial class di : Boo.Lang.GenericGenerator<object>
		{
			internal GameScript uj;

			public di(GameScript self_)
			{
				uj = self_;
			}

			public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
			{
				// Each enumeration gets its own enumerator, so its fields start unset and the
				// setup step runs again.
				return new GameScript.di.dj(uj);
			}

			internal sealed partial class dj : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
			{
				/// <summary>
				/// Part key cut from IOMouseOverType; kept in a field so the polling steps reuse
				/// the value found on the first step.
				/// </summary>
				internal string uk;

				/// <summary>
				/// ID found for the hovered part on the first step; compared with the chosen item's
				/// slot to decide whether the part is tuned.
				/// </summary>
				internal int ul;

				/// <summary>
				/// Slot ID of the inventory item the player picked.
				/// </summary>
				internal int um;

				internal GameScript un;

				public dj(GameScript self_)
				{
					un = self_;
				}

				public override bool MoveNext()
				{
					// State 1 is set once the part is mounted, so any later call returns false.
					if (_state == 1)
					{
						return false;
					}
					// State 2 means the routine is resuming a poll, so the key lookup and the
					// selection prompt run only on the first call.
					if (_state != 2)
					{
						// Drops the first character, so IOMouseOverType must hold at least one
						// character; a five-character value gives its last four.
						uk = un.IOMouseOverType.Substring(1, un.IOMouseOverType.Length - 1);
						// The lookup key joins carToLoad, a hyphen and the name of the handle in
						// the part's info.
						ul = InventoryBody.Get().WhatIsMyID(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(un.IOMouseOverCarLoader.carToLoad, "-"), un.IOMouseOverCarLoader.GetPartInfo(uk).handle.name));
						GameScript.Get().ShowSelectPartMount(ul, true);
					}
					// -1 means no choice yet: wait one frame in state 2 and keep uk and ul.
					if (un.GetSelectedPartToMount() == -1)
					{
						return YieldDefault(2);
					}
					// 999 ends the routine without touching the car; any other value is treated as
					// an inventory item to mount.
					if (un.GetSelectedPartToMount() != 999)
					{
						um = InventoryBody.Get().GetSlotID(un.GetSelectedPartToMount());
						// The part is tuned to the chosen item's slot only when that slot differs
						// from the part's current one.
						if (ul != um)
						{
							Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Tune from ", ul), " to "), um));
							un.IOMouseOverCarLoader.TunePart(uk, um);
						}
						// The condition is read from the inventory item before DeleteFromSlot
						// removes it, and PutOnCarPart runs last, after tuning and condition are
						// set.
						un.IOMouseOverCarLoader.SetCondition(uk, InventoryBody.Get().GetItemCondition(un.GetSelectedPartToMount()));
						InventoryBody.Get().DeleteFromSlot(un.GetSelectedPartToMount(), true);
						un.IOMouseOverCarLoader.PutOnCarPart(uk);
						// Marks the routine finished so a further MoveNext stops at the state-1
						// check.
						YieldDefault(1);
					}
					return false;
				}
			}
		}
		/// <summary>
		/// Holds the examine type, car loader and owner; each enumeration copies them into a new
		/// ExamineReportEnumerator.
		/// </summary>
		[System.Serializable]
		internal sealed class ExamineReportGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForEndOfFrame>
		{
			internal string examineType;

			internal CarLoader loader;

			internal GameScript owner;

			public ExamineReportGenerator(string typ, CarLoader carLoader, GameScript self_)
			{
				examineType = typ;
				loader = carLoader;
				owner = self_;
			}

			public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForEndOfFrame> GetEnumerator()
			{
				return new GameScript.ExamineReportGenerator.ExamineReportEnumerator(examineType, loader, owner);
			}

			[System.Serializable]
			internal sealed class ExamineReportEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForEndOfFrame>, System.Collections.IEnumerator
			{
				internal UnityEngine.Transform child;

				internal System.Collections.IEnumerator childEnumerator;

				internal UnityEngine.Component[] parts;

				internal PartScript part;

				internal bool show;

				internal float condition;

				internal UnityEngine.GameObject item;

				internal UISlider slider;

				internal int index;

				internal UnityEngine.Component[] partArray;

				internal int count;

				internal string examineType;

				internal CarLoader loader;

				internal GameScript owner;

				public ExamineReportEnumerator(string typ, CarLoader carLoader, GameScript self_)
				{
					examineType = typ;
					loader = carLoader;
					owner = self_;
				}

				/// <summary>
				/// State 0 clears the report grid, state 2 fills it and shows the report, state 1
				/// is finished.
				/// </summary>
				public override bool MoveNext()
				{
					switch (_state)
					{
						case 1:
							return false;
						case 2:
							// Called without includeInactive, GetComponentsInChildren returns only
							// parts on active objects under the car root.
							parts = loader.GetRoot().GetComponentsInChildren(typeof(PartScript));
							index = 0;
							partArray = parts;
							count = partArray.Length;
							for (; index < count; index++)
							{
								PartScript current = (PartScript)partArray[index];
								// Unmounted parts get no row at all in this report.
								if (current.IsUnmounted())
								{
									continue;
								}
								// show is reset for each part. Examine groups per type: obdtool 1;
								// testdrive 2, 20 and 24; pathtest 4, 40 and 24; cylindertool 5;
								// electronictool 6. Any other type shows nothing.
								show = false;
								if (examineType == "obdtool" && Inventory.Get().GetItemExamineGroup(current.GetID()) == 1)
								{
									show = true;
								}
								if (examineType == "testdrive")
								{
									if (Inventory.Get().GetItemExamineGroup(current.GetID()) == 2)
									{
										show = true;
									}
									if (Inventory.Get().GetItemExamineGroup(current.GetID()) == 20)
									{
										show = true;
									}
									if (Inventory.Get().GetItemExamineGroup(current.GetID()) == 24)
									{
										show = true;
									}
								}
								if (examineType == "pathtest")
								{
									if (Inventory.Get().GetItemExamineGroup(current.GetID()) == 4)
									{
										show = true;
									}
									if (Inventory.Get().GetItemExamineGroup(current.GetID()) == 40)
									{
										show = true;
									}
									// Group 24 is listed by both testdrive and pathtest.
									if (Inventory.Get().GetItemExamineGroup(current.GetID()) == 24)
									{
										show = true;
									}
								}
								if (examineType == "cylindertool" && Inventory.Get().GetItemExamineGroup(current.GetID()) == 5)
								{
									show = true;
								}
								if (examineType == "electronictool" && Inventory.Get().GetItemExamineGroup(current.GetID()) == 6)
								{
									show = true;
								}
								if (show)
								{
									// Only parts that get a row are marked as examined.
									current.Examine(true);
									condition = current.GetCondition();
									// AddChild creates the prefab instance as a child of the
									// report grid.
									item = NGUITools.AddChild(owner.gui_examinereportgrid.gameObject, owner.examinereportPrefab);
									// Condition is turned into a three-digit, zero-padded suffix:
									// 0.456 becomes 45, giving "PartItem045", and 0.05 gives
									// "PartItem005". Names stay the same width, so their text
									// order matches condition order.
									item.name = Boo.Lang.Runtime.RuntimeServices.op_Addition("PartItem", UnityEngine.Mathf.FloorToInt(condition * 100).ToString("000"));
									((UILabel)item.transform.FindChild("PartName").GetComponent(typeof(UILabel))).text = Inventory.Get().GetItemText(current.GetIDWithTuned());
									((UILabel)item.transform.FindChild("kondycjatext").GetComponent(typeof(UILabel))).text = Inventory.Get().ConvertConditionToText(condition);
									// The slider shows the condition directly, and its foreground
									// colour is taken from that same value.
									slider = (UISlider)item.transform.Find("Progress Bar").GetComponent(typeof(UISlider));
									slider.sliderValue = condition;
									((UISprite)slider.transform.Find("Foreground").GetComponent(typeof(UISprite))).color = Inventory.Get().GetPartColor(slider.sliderValue);
								}
							}
							// The report is shown only after every row has been added.
							owner.ShowExamineReport();
							// Sets the finished state; the false return ends the coroutine.
							YieldDefault(1);
							return false;
						default:
							// The first step removes every row from the previous report.
							childEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(owner.gui_examinereportgrid.gameObject.transform);
							while (childEnumerator.MoveNext())
							{
								object current = childEnumerator.Current;
								// Elements that are not already a Transform are coerced to one
								// before use.
								UnityEngine.Transform childTransform = (UnityEngine.Transform)(!(current is UnityEngine.Transform) ? Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform)) : current);
								child = childTransform;
								// Unity destroys objects only after the current update, so the
								// end-of-frame wait below lets the old rows go before state 2 adds
								// new ones.
								UnityEngine.Object.Destroy(child.gameObject);
								UnityScript.Lang.UnityRuntimeServices.Update(childEnumerator, child);
							}
							return Yield(2, new UnityEngine.WaitForEndOfFrame());
					}
				}
			}
		}
		/// <summary>
		/// Holds the tool name and owner; each enumeration copies them into a new
		/// ExamineToolEnumerator.
		/// </summary>
		[System.Serializable]
		internal sealed class ExamineToolGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
		{
			internal string toolName;

			internal GameScript owner;

			public ExamineToolGenerator(string name, GameScript self_)
			{
				toolName = name;
				owner = self_;
			}

			public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
			{
				return new GameScript.ExamineToolGenerator.ExamineToolEnumerator(toolName, owner);
			}

			[System.Serializable]
			internal sealed class ExamineToolEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
			{
				internal UnityEngine.GameObject tool;

				internal string toolName;

				internal GameScript owner;

				public ExamineToolEnumerator(string name, GameScript self_)
				{
					toolName = name;
					owner = self_;
				}

				/// <summary>
				/// Sequence: state 0 raises the tool over 1 s, state 2 lets the player rotate it
				/// for 8 s, state 3 lowers it over 0.9 s, and state 4 tidies up and starts the
				/// report.
				/// </summary>
				public override bool MoveNext()
				{
					switch (_state)
					{
						case 1:
							return false;
						case 2:
							((RotateObjectByMouse)tool.GetComponent(typeof(RotateObjectByMouse))).enabled = true;
							return Yield(3, new UnityEngine.WaitForSeconds(8f));
						case 3:
							((RotateObjectByMouse)tool.GetComponent(typeof(RotateObjectByMouse))).enabled = false;
							owner.PlayMaterialSFX();
							owner.raycast.autoFocusMaxBlur = false;
							// The tool turns back to x 270 and drops to y -0.35, which is where
							// state 0 moves it from.
							iTween.RotateTo(tool, iTween.Hash("x", 270, "y", 180, "z", 0, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 0.9f));
							iTween.MoveTo(tool, iTween.Hash("y", -0.35f, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 0.9f));
							// The 1 s wait outlasts the 0.9 s tween, so the tool is hidden only
							// after it has finished moving.
							return Yield(4, new UnityEngine.WaitForSeconds(1f));
						case 4:
							tool.SetActive(false);
							// Clears the flags and blocks set when the tool was raised.
							owner.showExamineTool = false;
							owner.maxCam.block = false;
							owner.raycast.blocked = false;
							// The report uses the same tool name. IOMouseOverCarLoader is read
							// here, at the end of the sequence, not when the routine began.
							owner.StartCoroutine_Auto(owner.MakeExamineReport(toolName, owner.IOMouseOverCarLoader));
							YieldDefault(1);
							return false;
						default:
							// Only obdtool, cylindertool and electronictool select a mesh, so tool
							// must be one of these for the SetActive call below to find an object.
							tool = null;
							if (toolName == "obdtool")
							{
								tool = owner.obdMesh;
							}
							if (toolName == "cylindertool")
							{
								tool = owner.cylMesh;
							}
							if (toolName == "electronictool")
							{
								tool = owner.metMesh;
							}
							owner.SetIODescription(string.Empty, string.Empty, string.Empty);
							// The OBD block check comes before any flag or block is set, so the
							// early return leaves nothing to undo.
							if (toolName == "obdtool" && owner.IOMouseOverCarLoader.GetBlockOBD())
							{
								owner.InformationWindow("OBDBlock", false);
								return false;
							}
							// These flags, the cleared mouse-over and the camera and raycast
							// blocks stay in place until state 4.
							owner.showExamineTool = true;
							Inventory.Get().SetMouseOver(-1, -1f);
							GameScript.Get().SetPartMouseOver(null);
							owner.PlayMaterialSFX();
							owner.raycast.autoFocusMaxBlur = true;
							owner.maxCam.block = true;
							owner.raycast.blocked = true;
							tool.SetActive(true);
							iTween.RotateTo(tool, iTween.Hash("x", 352, "y", 180, "z", 0, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 1f));
							iTween.MoveTo(tool, iTween.Hash("y", 0.05f, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 1f));
							// The 1 s wait matches the 1 s raise tween before rotation is enabled.
							return Yield(2, new UnityEngine.WaitForSeconds(1f));
					}
				}
			}
		}
		[System.Serializable]
		internal sealed class TabletGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
		{
			/// <summary>
			/// true raises the tablet; false lowers it.
			/// </summary>
			internal bool show;

			internal GameScript owner;

			public TabletGenerator(bool b, GameScript self_)
			{
				show = b;
				owner = self_;
			}

			public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
			{
				return new GameScript.TabletGenerator.TabletEnumerator(show, owner);
			}

			[System.Serializable]
			internal sealed class TabletEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
			{
				internal bool show;

				internal GameScript owner;

				public TabletEnumerator(bool b, GameScript self_)
				{
					show = b;
					owner = self_;
				}

				/// <summary>
				/// States when showing: 0 raises the tablet, 2 zooms, 3 sits at the computer. When
				/// hiding: 0 lowers the tablet, 4 deactivates it. State 1 is finished.
				/// </summary>
				public override bool MoveNext()
				{
					switch (_state)
					{
						case 1:
							return false;
						case 2:
							owner.mouseLook.Zoom(true);
							owner.maxCam.Zoom(true);
							// The 0.5 s and 0.25 s waits add up to the 0.75 s raise tween, so
							// SitComputer runs once the tablet is in place.
							return Yield(3, new UnityEngine.WaitForSeconds(0.25f));
						case 3:
							owner.SitComputer();
							YieldDefault(1);
							return false;
						case 4:
							if (!owner.showTablet)
							{
								owner.tabletMesh.SetActive(false);
								owner.BlockPausing(false);
							}
							YieldDefault(1);
							return false;
						default:
							if (show)
							{
								// Asking to show while the tablet is already shown does nothing.
								if (owner.showTablet)
								{
									return false;
								}
								owner.showTablet = true;
								// The current mode is saved here and restored on the hide path
								// below.
								owner.tabletPrevMode = owner.mode;
								owner.SetIODescription(string.Empty, string.Empty, string.Empty);
								owner.BlockPausing(true);
								// The save, and the restore on hide, are each skipped while
								// showOrderInfo is set at that moment. They pair up only if
								// showOrderInfo holds the same value at show and at hide.
								if (!owner.showOrderInfo)
								{
									owner.SaveRestoreLastMode(true);
								}
								Inventory.Get().SetMouseOver(-1, -1f);
								GameScript.Get().SetPartMouseOver(null);
								owner.PlayMaterialSFX();
								owner.raycast.autoFocusMaxBlur = true;
								// Mouse-look input, the camera and the raycast are all blocked
								// while the tablet is up.
								owner.mouseLook.readInput = false;
								owner.maxCam.block = true;
								owner.raycast.blocked = true;
								owner.tabletMesh.SetActive(true);
								iTween.RotateTo(owner.tabletMesh, iTween.Hash("x", 352, "y", 180, "z", 0, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 0.75f));
								iTween.MoveTo(owner.tabletMesh, iTween.Hash("y", 0.05f, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 0.75f));
								return Yield(2, new UnityEngine.WaitForSeconds(0.5f));
							}
							// The hide path does not check showTablet before restoring the saved
							// mode.
							owner.mode = owner.tabletPrevMode;
							if (!owner.showOrderInfo)
							{
								owner.SaveRestoreLastMode(false);
							}
							owner.PlayMaterialSFX();
							owner.raycast.autoFocusMaxBlur = false;
							iTween.RotateTo(owner.tabletMesh, iTween.Hash("x", 270, "y", 180, "z", 0, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 0.65f));
							iTween.MoveTo(owner.tabletMesh, iTween.Hash("y", -0.35f, "islocal", true, "easeType", "easeInOutQuad", "loopType", "none", "delay", 0, "time", 0.65f));
							// Undoes the zoom from state 2 while the tablet is lowering.
							owner.mouseLook.Zoom(false);
							owner.maxCam.Zoom(false);
							owner.showTablet = false;
							// The 0.75 s wait outlasts the 0.65 s lowering tween. The mesh is
							// deactivated and pausing unblocked only after it is out of view, and
							// not when a new show has raised it again in the meantime.
							return Yield(4, new UnityEngine.WaitForSeconds(0.75f));
					}
				}
			}
		}
		/// <summary>
		/// Holds only the owner; each enumeration builds a new CarInfoEnumerator.
		/// </summary>
		[System.Serializable]
		internal sealed class CarInfoGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForEndOfFrame>
		{
			internal GameScript owner;

			public CarInfoGenerator(GameScript self_)
			{
				owner = self_;
			}

			public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForEndOfFrame> GetEnumerator()
			{
				return new GameScript.CarInfoGenerator.CarInfoEnumerator(owner);
			}

			[System.Serializable]
			internal sealed class CarInfoEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForEndOfFrame>, System.Collections.IEnumerator
			{
				internal int carValue;

				internal float partsCondition;

				internal float bodyCondition;

				internal float averageCondition;

				internal int restorationBonus;

				internal UnityEngine.Transform child;

				internal System.Collections.IEnumerator childEnumerator;

				internal UnityEngine.Component[] parts;

				internal PartScript part;

				internal float condition;

				internal UnityEngine.GameObject item;

				internal UISlider slider;

				internal int index;

				internal UnityEngine.Component[] partArray;

				internal int count;

				internal GameScript owner;

				public CarInfoEnumerator(GameScript self_)
				{
					owner = self_;
				}

				/// <summary>
				/// State 0 fills the header and clears the part grid, state 2 adds one row per
				/// part, state 1 is finished.
				/// </summary>
				public override bool MoveNext()
				{
					switch (_state)
					{
						case 1:
							return false;
						case 2:
							parts = owner.IOMouseOverCarLoader.GetRoot().GetComponentsInChildren(typeof(PartScript));
							index = 0;
							partArray = parts;
							count = partArray.Length;
							for (; index < count; index++)
							{
								PartScript current = (PartScript)partArray[index];
								// Parts with any nonzero special group are left out. Unmounted
								// parts are kept, unlike in the examine report.
								if (Inventory.Get().GetItemSpecialGroup(current.GetID()) != 0)
								{
									continue;
								}
								condition = current.GetCondition();
								item = NGUITools.AddChild(owner.gui_ourcarinfogrid.gameObject, owner.examinereportPrefab);
								// The row name uses the stored condition even for an unmounted
								// part.
								item.name = Boo.Lang.Runtime.RuntimeServices.op_Addition("PartItem", UnityEngine.Mathf.FloorToInt(condition * 100).ToString("000"));
								((UILabel)item.transform.FindChild("PartName").GetComponent(typeof(UILabel))).text = Inventory.Get().GetItemText(current.GetIDWithTuned());
								slider = (UISlider)item.transform.Find("Progress Bar").GetComponent(typeof(UISlider));
								// Mounted parts show their condition. Unmounted ones show the
								// no-part text and an empty slider, coloured for a value of 0.
								if (!current.IsUnmounted())
								{
									((UILabel)item.transform.FindChild("kondycjatext").GetComponent(typeof(UILabel))).text = Inventory.Get().ConvertConditionToText(condition);
									slider.sliderValue = condition;
									((UISprite)slider.transform.Find("Foreground").GetComponent(typeof(UISprite))).color = Inventory.Get().GetPartColor(slider.sliderValue);
								}
								else
								{
									((UILabel)item.transform.FindChild("kondycjatext").GetComponent(typeof(UILabel))).text = Localization.instance.Get("CarInfo_NoPart");
									slider.sliderValue = 0f;
									((UISprite)slider.transform.Find("Foreground").GetComponent(typeof(UISprite))).color = Inventory.Get().GetPartColor(slider.sliderValue);
								}
							}
							// Lays out the new rows and moves the scroll panel back to its start.
							owner.gui_ourcarinfogrid.Reposition();
							((UIDraggablePanel)owner.gui_ourcarinfogrid.transform.parent.GetComponent(typeof(UIDraggablePanel))).ResetPosition();
							YieldDefault(1);
							return false;
						default:
							((UITexture)owner.gui_ourcarinfo.transform.FindChild("CenterPanel/OrderItem/carTexture").GetComponent(typeof(UITexture))).mainTexture = owner.IOMouseOverCarLoader.GetThumb();
							((UILabel)owner.gui_ourcarinfo.transform.FindChild("CenterPanel/OrderItem/carName").GetComponent(typeof(UILabel))).text = owner.IOMouseOverCarLoader.GetName();
							((UISprite)owner.gui_ourcarinfo.transform.FindChild("CenterPanel/OrderItem/colorIcon").GetComponent(typeof(UISprite))).color = owner.IOMouseOverCarLoader.GetColorWithoutAlpha();
							// Value is the car plus its panels, scaled by the car's value modifier
							// and truncated: 10000 with a modifier of 1.5 gives 15000.
							carValue = owner.IOMouseOverCarLoader.CalcCarValue() + owner.IOMouseOverCarLoader.CalcPanelsValue();
							carValue = (int)(carValue * owner.IOMouseOverCarLoader.GetUniqueCarValueMod());
							partsCondition = owner.IOMouseOverCarLoader.GetPartsGlobalCondition();
							bodyCondition = owner.IOMouseOverCarLoader.GetBodyGlobalCondition();
							((UILabel)owner.gui_ourcarinfo.transform.FindChild("CenterPanel/OrderItem/partsCon").GetComponent(typeof(UILabel))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(UnityEngine.Mathf.FloorToInt(partsCondition * 100).ToString("0"), " %");
							((UILabel)owner.gui_ourcarinfo.transform.FindChild("CenterPanel/OrderItem/bodyCon").GetComponent(typeof(UILabel))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(UnityEngine.Mathf.FloorToInt(bodyCondition * 100).ToString("0"), " %");
							// Averages the two conditions and clamps the result to 0..1, so any
							// average of 1 or more counts as exactly 1.
							averageCondition = (partsCondition + bodyCondition) * 0.5f;
							averageCondition = UnityEngine.Mathf.Clamp01(averageCondition);
							owner.wasFullResto = false;
							restorationBonus = 0;
							// Bonus tiers: an average of 1 gives 45% and marks a full restoration,
							// 0.9 or more gives 20%, 0.8 or more gives 10%, and anything lower
							// gives nothing. For example, 10000 with parts at 0.9 and body at 0.8
							// averages 0.85, giving a bonus of 1000 and a sell price of 11000.
							if (averageCondition == 1f)
							{
								restorationBonus = (int)(carValue * 0.45f);
								owner.wasFullResto = true;
							}
							else if (averageCondition >= 0.9f)
							{
								restorationBonus = (int)(carValue * 0.2f);
							}
							else if (averageCondition >= 0.8f)
							{
								restorationBonus = (int)(carValue * 0.1f);
							}
							else
							{
								restorationBonus = 0;
							}
							// sellPrice is stored on the owner, together with wasFullResto.
							owner.sellPrice = carValue + restorationBonus;
							((UILabel)owner.gui_ourcarinfo.transform.FindChild("CenterPanel/OrderItem/restprice").GetComponent(typeof(UILabel))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(restorationBonus.ToString(), " "), Localization.instance.Get("GUI_Waluta"));
							((UILabel)owner.gui_ourcarinfo.transform.FindChild("CenterPanel/OrderItem/incomeprice").GetComponent(typeof(UILabel))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(owner.sellPrice.ToString(), " "), Localization.instance.Get("GUI_Waluta"));
							// Old part rows are destroyed here, and the end-of-frame wait lets
							// them go before state 2 adds new ones.
							childEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(owner.gui_ourcarinfogrid.gameObject.transform);
							while (childEnumerator.MoveNext())
							{
								object current = childEnumerator.Current;
								UnityEngine.Transform childTransform = (UnityEngine.Transform)(!(current is UnityEngine.Transform) ? Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform)) : current);
								child = childTransform;
								UnityEngine.Object.Destroy(child.gameObject);
								UnityScript.Lang.UnityRuntimeServices.Update(childEnumerator, child);
							}
							return Yield(2, new UnityEngine.WaitForEndOfFrame());
					}
				}
			}
		}
		[System.Serializable]
		internal sealed class TestDriveGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
		{
			internal CarLoader loader;

			internal GameScript owner;

			/// <summary>
			/// Holds the car loader and owner for a new TestDriveEnumerator.
			/// </summary>
			public TestDriveGenerator(CarLoader carLoader, GameScript self_)
			{
				loader = carLoader;
				owner = self_;
			}

			public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
			{
				return new GameScript.TestDriveGenerator.TestDriveEnumerator(loader, owner);
			}

			[System.Serializable]
			internal sealed class TestDriveEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
			{
				internal CarLoader loader;

				internal GameScript owner;

				public TestDriveEnumerator(CarLoader carLoader, GameScript self_)
				{
					loader = carLoader;
					owner = self_;
				}

				/// <summary>
				/// State 0 checks the car and saves the game, states 2 and 3 wait for the save,
				/// then fade out, and state 4 loads the test-drive scene.
				/// </summary>
				public override bool MoveNext()
				{
					switch (_state)
					{
						case 1:
							return false;
						case 2:
						case 3:
							// Polls once per frame until the save reports it has finished.
							if (!GlobalData.Get().isSaved())
							{
								return YieldDefault(3);
							}
							// The fade starts only after the save is done, and the scene load
							// waits for the 1 s fade.
							ScreenFader.Get().FadeToBlack(1f);
							return Yield(4, new UnityEngine.WaitForSeconds(1f));
						case 4:
							Loading.LoadScene("TestDrive");
							YieldDefault(1);
							return false;
						default:
							// Ends at once if the car fails the pre-drive check or a scene load is
							// already under way.
							if (!owner.CheckCarBeforeDrive(loader) || owner.loadingScene)
							{
								return false;
							}
							NGUITools.SetActive(owner.gui_pickcar, false);
							owner.showPickCar = false;
							// A car with no file name ends the routine after hiding the pick-car
							// GUI; nothing is saved and no load is under way.
							if (!(loader.GetCarFileName() != string.Empty))
							{
								YieldDefault(1);
								return false;
							}
							// Set before saving, so a second start during the save or fade stops
							// at the loadingScene check.
							owner.loadingScene = true;
							loader.CloseCarParts();
							GlobalData.completed_TestDrive = false;
							// The test-drive car file and the cleared completion flag are set
							// before SaveGame is called.
							GlobalData.testDriveCarFile = loader.GetCarFileName();
							GlobalData.Get().SaveGame();
							// Waits 0.5 s, then moves to the save polling in state 2.
							return Yield(2, new UnityEngine.WaitForSeconds(0.5f));
					}
				}
			}
		}
		[System.Serializable]
		internal sealed class ParkingCarGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
		{
			internal int parkingNo;

			internal GameScript owner;

			/// <summary>
			/// Holds the parking slot number and owner for a new ParkingCarEnumerator.
			/// </summary>
			public ParkingCarGenerator(int no, GameScript self_)
			{
				parkingNo = no;
				owner = self_;
			}

			public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
			{
				return new GameScript.ParkingCarGenerator.ParkingCarEnumerator(parkingNo, owner);
			}

			[System.Serializable]
			internal sealed class ParkingCarEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
			{
				internal GaragePlace place;

				internal string profileDir;

				internal string sourcePath;

				internal string targetPath;

				internal CarLoader loader;

				internal int parkingNo;

				internal GameScript owner;

				public ParkingCarEnumerator(int no, GameScript self_)
				{
					parkingNo = no;
					owner = self_;
				}

				/// <summary>
				/// State 0 finds a place and fades out. State 2 moves the car file and starts
				/// loading it, state 3 waits for the load, then saves and fades back in.
				/// </summary>
				public override bool MoveNext()
				{
					switch (_state)
					{
						case 1:
							return false;
						case 2:
							// The profile folder is "profile" plus the selected profile number and
							// a slash. With profile 2 and parking slot 3, the source is
							// persistentDataPath + "/profile2/parking3".
							profileDir = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("profile", GameSettings.selectedProfile.ToString()), "/");
							sourcePath = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(UnityEngine.Application.persistentDataPath, "/"), profileDir), "parking"), parkingNo.ToString());
							targetPath = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(UnityEngine.Application.persistentDataPath, "/"), profileDir), place.file);
							// File.Move throws if the target file already exists, so the free
							// place's file must not exist yet.
							System.IO.File.Move(sourcePath, targetPath);
							// Writes the place number into the moved file under the "place" tag.
							ES2.Save(place.placeNo, Boo.Lang.Runtime.RuntimeServices.op_Addition(targetPath, "?tag=place"));
							owner.CheckParkingOccupied();
							// The loader for the place's file loads the car.
							loader = CarLoaderPlaces.Get().GetCarLoader(place.file);
							loader.LoadCarFromFile();
							ScreenFader.Get().SetFaderLabel(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(GlobalData.loadingText, "\n"), loader.GetName()));
							// The fader shows the loading text and the car's name while state 3
							// polls each frame.
							return YieldDefault(3);
						case 3:
							// Keeps waiting until the loader says the file has been loaded.
							if (!loader.IsLoadedFromFile())
							{
								return YieldDefault(3);
							}
							// The game is saved only after the car has loaded; then the screen
							// fades in, pausing is allowed again and the parking menu returns.
							GlobalData.Get().SaveGame();
							ScreenFader.Get().FadeToScreen(1f);
							owner.BlockPausing(false);
							NGUITools.SetActive(owner.gui_parkingMenu, true);
							YieldDefault(1);
							return false;
						default:
							// placeNo -1 means the garage has no free place.
							place = CarLoaderPlaces.Get().FindFreePlaceInGarage_Adv();
							if (place.placeNo == -1)
							{
								owner.InformationWindow("GUI_CarsLimitInGarage", false);
								YieldDefault(1);
								return false;
							}
							// Places 0 and 1 also need their lifter ready. These early returns
							// come before the menu is hidden or pausing blocked, so nothing needs
							// undoing.
							if (place.placeNo == 0 && !owner.lifter[0].CanAcceptCar())
							{
								owner.InformationWindow("GUI_PodnosnikNieGotowy", false);
								return false;
							}
							if (place.placeNo == 1 && !owner.lifter[1].CanAcceptCar())
							{
								owner.InformationWindow("GUI_PodnosnikNieGotowy", false);
								return false;
							}
							NGUITools.SetActive(owner.gui_parkingMenu, false);
							// Pausing stays blocked until the car has loaded in state 3.
							owner.BlockPausing(true);
							ScreenFader.Get().FadeToBlack(1f);
							return Yield(2, new UnityEngine.WaitForSeconds(1f));
					}
				}
			}
		}
		[System.Serializable]
		internal sealed partial class dx : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
		{
			internal UnityEngine.GameObject wt;

			internal GameScript wu;

			public dx(UnityEngine.GameObject go, GameScript self_)
			{
				wt = go;
				wu = self_;
			}

			/// <summary>
			/// Each enumeration gets a new enumerator, so it starts a fresh OilDrain run.
			/// </summary>
			public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
			{
				return new GameScript.dx.dy(wt, wu);
			}

			[System.Serializable]
			internal sealed partial class dy : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
			{
				internal UnityEngine.GameObject wv;

				internal UnityEngine.ParticleSystem ww;

				internal UnityEngine.Ray wx;

				internal UnityEngine.RaycastHit wy;

				internal UnityEngine.GameObject wz;

				internal GameScript xa;

				public dy(UnityEngine.GameObject go, GameScript self_)
				{
					wz = go;
					xa = self_;
				}
				internal System.Collections.IEnumerator xb; // runs OilDrain, whose states it copies
				/// <summary>
				/// The inner enumerator is created on the first call. Each call advances it one
				/// step and yields its current value as a WaitForSeconds. The wrapper ends when the
				/// inner one does. The state set by Yield is not read here.
				/// </summary>
				public override bool MoveNext() { if (xb == null) xb = xa.OilDrain(wz); return xb.MoveNext() && Yield(1, (UnityEngine.WaitForSeconds)xb.Current); }
			}
		}
	}
