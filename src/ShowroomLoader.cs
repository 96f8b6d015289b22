/*
 * Builds the showroom car menu. On wake it clears the grid's children and then adds one button per
 * entry of GlobalData.CarsData, one per frame. Each button shows the car's preview texture and
 * name, and its click component targets this object with the car's file as parameter. LoadShowRoom
 * fades to black over a second, stores the name it is given in GlobalData.loadShowroom and loads
 * the ShowRoom scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShowroomLoader : MonoBehaviour
{
	public GameObject buttonPrefab;
	
	public UITablePositioned grid;
	
	public ShowroomLoader()
	{
	}
	
	public virtual void Awake()
	{
		StartCoroutine_Auto(MakeShowroomGUI());
	}
	
	public virtual void AddButton(string file, string name)
	{
		GameObject button = NGUITools.AddChild(grid.gameObject, buttonPrefab);
		button.transform.localPosition = Vector3.zero;
		int layer = -1;
		Vector3 buttPos = button.transform.localPosition;
		// A z of -1 places the button one unit in front of the grid on its local z axis.
		buttPos.z = layer;
		button.transform.localPosition = buttPos;
		UITexture mapTexture = ((UITexture)button.transform.FindChild("Texture").GetComponent(typeof(UITexture)));
		mapTexture.mainTexture = (Texture)GlobalData.Get().GetCarPrev(file);
		UILabel mapLabel = ((UILabel)button.transform.FindChild("Label").GetComponent(typeof(UILabel)));
		mapLabel.text = name;
		((NGUISendMessageOnClick)button.GetComponent(typeof(NGUISendMessageOnClick))).obj = gameObject;
		((NGUISendMessageOnClick)button.GetComponent(typeof(NGUISendMessageOnClick))).SendMessageParam = file;
		// Asks the table to lay out its children again after every added button.
		grid.repositionNow = true;
	}
	
	public virtual IEnumerator MakeShowroomGUI()
	{
		Debug.Log("# Make Showroom");
		foreach (Transform childTransform in grid.gameObject.transform)
		{
			UnityEngine.Object.Destroy(childTransform.gameObject);
		}
		{
			// Starts at -1 because the pre-increment in the loop test moves it to 0 before the
			// first button.
			int index = -1;
			_carsData[] cars = GlobalData.CarsData;
			while (++index < cars.Length)
			{
				AddButton(cars[index].file, cars[index].name);
				// Yielding after each button spreads a long car list over several frames.
				yield return null;
			}
		}
	}
	
	public virtual IEnumerator LoadShowRoom(string name)
	{
		ScreenFader.Get().FadeToBlack(1.0f);
		// Waits the same second the fade takes before switching scenes.
		yield return new UnityEngine.WaitForSeconds(1.0f);
		GlobalData.loadShowroom = name;
		Loading.LoadScene("ShowRoom");
	}
}
