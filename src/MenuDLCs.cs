/*
 * Shows, for each of four DLCs, an "ok" or "no" sprite from SteamScript's ownership checks,
 * refreshed each time the object is enabled.
 */
using UnityEngine;

[System.Serializable]
public class MenuDLCs : MonoBehaviour
{

	public UISprite[] dlcsSprite;
	public UILabel[] dlcsLabel;


	public void Reload()
	{
				// Sprite index i reflects GetDLC(i+1), so dlcsSprite needs at least four entries.
				if (SteamScript.GetDLC1()) dlcsSprite[0].spriteName = "ok";
					else dlcsSprite[0].spriteName = "no";

				   if (SteamScript.GetDLC2()) dlcsSprite[1].spriteName = "ok";
					else dlcsSprite[1].spriteName = "no";

					if (SteamScript.GetDLC3()) dlcsSprite[2].spriteName = "ok";
					else dlcsSprite[2].spriteName = "no";

				   if (SteamScript.GetDLC4()) dlcsSprite[3].spriteName = "ok";
					else dlcsSprite[3].spriteName = "no";



	}

	public void OnEnable ()
	{
		Reload();
	}
	


}
