/*
 * Each frame, clamps amount to the range 0 to 1, shifts the texture's UV rectangle by that amount,
 * and moves the object right by amount times its starting world scale x.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUI_ClipTexture : MonoBehaviour
{
    public float amount;

    private float orgWidth;

    private UITexture tex;

    private Vector3 pos;

    public virtual void Awake()
    {
        tex = (UITexture)((Component)this).GetComponent(typeof(UITexture));
        // The starting scale and position are captured once in Awake, so every later offset is
        // measured from them.
        orgWidth = ((Component)this).transform.lossyScale.x;
        pos = ((Component)this).transform.position;
    }

    public virtual void Update()
    {
        amount = Mathf.Clamp01(amount);
        Rect uvRect = tex.uvRect;
        uvRect.x = amount;
        tex.uvRect = uvRect;
        Vector3 position = ((Component)this).transform.position;
        // With orgWidth 2 and amount 0.25, the UV x becomes 0.25 and the object moves 0.5 to the
        // right of its start.
        position.x = pos.x + orgWidth * amount;
        ((Component)this).transform.position = position;
    }
}
