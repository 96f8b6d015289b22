/*
 * Sets up the ShowRoom scene. If GlobalData.loadShowroom names a car, it shows the car's name and
 * loads it, polling until CarLoader reports it loaded. It then gives the car a white colour,
 * places it, turns off its colliders and fades in; with no car it only fades in. Quit fades out
 * and loads the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShowroomScript : MonoBehaviour
{
	public UILabel carNameLabel;
	
	public CarLoader carLoader;
	
	public ShowroomScript()
	{
	}
	
	public virtual IEnumerator Start()
	{
		if (GlobalData.loadShowroom != string.Empty)
		{
			carNameLabel.text = GlobalData.Get().GetCarName(GlobalData.loadShowroom);
			StartCoroutine_Auto(carLoader.LoadCar(GlobalData.loadShowroom));
			bool loaded = false;
			while (true)
			{
				loaded = true;
				if (!carLoader.IsCarLoaded())
				{
					loaded = false;
				}
				yield return new UnityEngine.WaitForSeconds(0.5f);
				// The check comes before the wait, so even a car loaded at once costs one
				// half-second wait.
				if (loaded)
				{
					break;
				}
			}
			StartCoroutine_Auto(carLoader.SetCarColor(new Color(1,1,1,1)));
			carLoader.PlaceAtPosition();
			carLoader.DisableCarColliders();
			ScreenFader.Get().FadeToScreen(1.0f);
		}
		else
		{
			ScreenFader.Get().FadeToScreen(1.0f);
		}
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual IEnumerator Quit()
	{
		ScreenFader.Get().FadeToBlack(1.0f);
		yield return new UnityEngine.WaitForSeconds(1.0f);
		Loading.LoadScene("menu");
	}
}
