/*
 * Shows each of ten tutorial windows in a fixed order when its game condition holds. Update starts
 * a new RunTutorials coroutine every frame once global data is loaded. Each pass checks the
 * tutorials in turn. An unseen tutorial whose condition holds is marked, then waited on, then
 * logged and opened. Several tutorials can fire in one pass, with each wait yielded before the
 * next check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class TutorialControl : MonoBehaviour
{
	public virtual IEnumerator RunTutorials()
	{
		if(GameScript.Get().GetTutorial(0) == false)
		{
			// The tutorial is marked before the wait because Update starts another coroutine every
			// frame, and that coroutine would otherwise reach this check again during the delay.
			GameScript.Get().SetTutorial(0);
			
			yield return new WaitForSeconds(1);
			
			Debug.Log("Tutorial 0");
			GameScript.Get().ShowTutorialWindow(0);
		}
		
		if(GameScript.Get().GetTutorial(1) == false && GlobalData.jobs > 0)
		{
			GameScript.Get().SetTutorial(1);
			
			yield return new WaitForSeconds(1);
			
			Debug.Log("Tutorial 1");
			GameScript.Get().ShowTutorialWindow(1);
		}
		
		if(GameScript.Get().GetTutorial(2) == false && GameScript.Get().GetShowOrders())
		{
			GameScript.Get().SetTutorial(2);
			
			yield return new WaitForSeconds(0.5f);
			
			Debug.Log("Tutorial 2");
			GameScript.Get().ShowTutorialWindow(2);
		}
		
		if(GameScript.Get().GetTutorial(3) == false && GameScript.Get().GetShowOrderInfo())
		{
			GameScript.Get().SetTutorial(3);
			
			yield return new WaitForSeconds(0.5f);
			
			Debug.Log("Tutorial 3");
			GameScript.Get().ShowTutorialWindow(3);
		}
		
		if(GameScript.Get().GetTutorial(4) == false && GameScript.Get().GetShowMoveCar())
		{
			GameScript.Get().SetTutorial(4);
			
			yield return new WaitForSeconds(0.5f);
			
			Debug.Log("Tutorial 4");
			GameScript.Get().ShowTutorialWindow(4);
		}
		
		if(GameScript.Get().GetTutorial(5) == false && GameScript.Get().GetShowToolboxMenu())
		{
			GameScript.Get().SetTutorial(5);
			
			yield return new WaitForSeconds(0.5f);
			
			Debug.Log("Tutorial 5");
			GameScript.Get().ShowTutorialWindow(5);
		}
		
		// Tutorials 6 to 8 follow the current game mode rather than a show flag, and they use a
		// one-second wait.
		if(GameScript.Get().GetTutorial(6) == false && GameScript.Get().mode == gameMode.PartSelect)
		{
			GameScript.Get().SetTutorial(6);
			
			yield return new WaitForSeconds(1);
			
			Debug.Log("Tutorial 6");
			GameScript.Get().ShowTutorialWindow(6);
		}
		
		if(GameScript.Get().GetTutorial(7) == false && GameScript.Get().mode == gameMode.PartSelectMount)
		{
			GameScript.Get().SetTutorial(7);
			
			yield return new WaitForSeconds(1);
			
			Debug.Log("Tutorial 7");
			GameScript.Get().ShowTutorialWindow(7);
		}
		
		if(GameScript.Get().GetTutorial(8) == false && GameScript.Get().mode == gameMode.ExamineCondition)
		{
			GameScript.Get().SetTutorial(8);
			
			yield return new WaitForSeconds(1);
			
			Debug.Log("Tutorial 8");
			GameScript.Get().ShowTutorialWindow(8);
		}
		
		if(GameScript.Get().GetTutorial(9) == false && GameScript.Get().GetShowRepair())
		{
			GameScript.Get().SetTutorial(9);
			
			yield return new WaitForSeconds(0.5f);
			
			Debug.Log("Tutorial 9");
			GameScript.Get().ShowTutorialWindow(9);
		}
	}

	
	public virtual void Update()
	{
		// No coroutine starts, and no tutorial is checked, until global data reports that it is
		// loaded.
		if(GlobalData.Get().isLoaded() == false) return;
		
		// A fresh coroutine starts every frame with no handle kept, so runs that are still waiting
		// keep going alongside the new ones.
		StartCoroutine(RunTutorials());
	}
}
