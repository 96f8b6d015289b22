/*
 * Scrolls a texture on this object's renderer material every frame by setting the texture offset
 * named by texname. The offset moves along U, or along V when updown is set. With around, the
 * offset grows steadily with time; with wave, it bounces between 0 and scrollLenght.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class OutlineUVMove : MonoBehaviour
{
    public float scrollSpeed;

    public float scrollLenght;

    public string texname;

    public bool around;

    public bool wave;

    public bool updown;

    private float offset;

    public OutlineUVMove()
    {
        scrollSpeed = 0.05f;
        scrollLenght = 0.1f;
        texname = "_MainTex";
        wave = true;
    }

    public virtual void Update()
    {
        if (!updown)
        {
            if (around)
            {
                offset = Time.time*scrollSpeed;
                renderer.material.SetTextureOffset(texname, new Vector2(offset, (float) 0));
            }

            // This branch runs after the around branch, so when both flags are set its offset is
            // the one that stays. Example: with speed 0.05 and length 0.1, at 3 seconds the value
            // 0.15 ping-pongs back to 0.05.
            if (wave)
            {
                offset = Mathf.PingPong(Time.time*scrollSpeed, scrollLenght);
                renderer.material.SetTextureOffset(texname, new Vector2(offset, (float) 0));
            }
        }
        else
        {
            if (around)
            {
                offset = Time.time*scrollSpeed;
                renderer.material.SetTextureOffset(texname, new Vector2((float) 0, offset));
            }

            if (wave)
            {
                offset = Mathf.PingPong(Time.time*scrollSpeed, scrollLenght);
                renderer.material.SetTextureOffset(texname, new Vector2((float) 0, offset));
            }
        }
    }
}
