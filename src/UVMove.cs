/*
 * Scrolls a texture on the renderer's material each frame, horizontally or, when updown is set,
 * vertically.
 */
using UnityEngine;

[System.Serializable]
public class UVMove : MonoBehaviour
{
	public float scrollSpeed = 0.05f;
	public float scrollLenght = 0.1f;
	public string texname = "_MainTex2";
	
	public bool around;
	public bool wave = true;
	public bool updown;
	
	private float offset;
	
	public virtual void Update()
	{
		if(updown == false)
		{
			if(around)
			{
				offset = Time.time * scrollSpeed;
				renderer.material.SetTextureOffset(texname, new Vector2(offset,0));
			}
			
			// If around and wave are both set, wave's offset is written last and wins.
			if(wave)
			{
				// PingPong keeps the offset between 0 and scrollLenght: with the defaults it
				// climbs to 0.1 in two seconds, then falls back.
				offset = Mathf.PingPong(Time.time * scrollSpeed, scrollLenght);	
				renderer.material.SetTextureOffset(texname, new Vector2(offset,0));
			}
		}
		else
		{
			if(around)
			{
				offset = Time.time * scrollSpeed;
				renderer.material.SetTextureOffset(texname, new Vector2(0,offset));
			}
			
			if(wave)
			{
				offset = Mathf.PingPong(Time.time * scrollSpeed, scrollLenght);	
				renderer.material.SetTextureOffset(texname, new Vector2(0,offset));
			}
		}
	}
}
