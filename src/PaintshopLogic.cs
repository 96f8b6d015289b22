/*
 * Runs a paint shop screen: three HSV sliders build a colour that is shown on a preview sprite and
 * a preview object. The colour is priced against the car's current colour and, once the player
 * confirms, charged and applied to the car. Init must run first: it records the car's colour, sets
 * the sliders to match it and enables the per-frame Update. Quit disables Update again.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PaintshopLogic : MonoBehaviour
{
    public UISprite colorPreview;

    public GameObject colorPreviewGO;

    public UISlider HueSlider;

    public UISlider SatSlider;

    public UISlider ValSlider;

    public bool inited;

    public CarLoader carLoader;

    public UILabel costLabel;

    private Color currentColor;

    private Color originalColor;

    private int cost;

    public ParticleSystem particle;

    public AudioSource sfx;

    private bool blockPaint;

    public virtual void Init()
    {
        originalColor = carLoader.color;
        OriginalColor();
        inited = true;
    }

    public virtual void Update()
    {
        if (!inited)
        {
            return;
        }

        // Slider values run from 0 to 1, and hue is scaled to degrees, so 0.5 gives 179.5.
        // OriginalColor divides by 359 to map back.
        float hueValue = HueSlider.sliderValue*359;
        float satValue = SatSlider.sliderValue;
        float valValue = ValSlider.sliderValue;
        ColorHSV tmpHSV = new ColorHSV(hueValue, satValue, valValue);
        currentColor = tmpHSV.ToColor();
        ColorHSV tmpHSV2 = new ColorHSV(originalColor);
        Color tmpColor = currentColor;
        tmpColor.a = 1f;
        Color tmpColor2 = originalColor;
        tmpColor2.a = 1f;
        // Alpha is forced to 1 on both sides so only RGB decides the price: 500 while the sliders
        // still match the original colour, 1500 otherwise.
        cost = tmpColor == tmpColor2 ? 500 : 1500;
        colorPreview.color = currentColor;
        colorPreviewGO.renderer.material.color = currentColor;
        costLabel.text = cost.ToString() + " " + Localization.instance.Get("GUI_Waluta");
    }

    public virtual void PaintCar()
    {
        if (!GlobalData.GotMoney(cost))
        {
            GameScript.Get().InformationWindow("GUI_BrakKasy", false);
        }
        else
        {
            string askText = string.Format(Localization.instance.Get("Paintshop_Ask"), cost);
            // The confirm window calls PaintCarYes, which charges the cost set by the latest
            // Update.
            GameScript.Get().AskWindow(askText, PaintCarYes, false, false);
        }
    }

    public virtual void PaintCarYes(GameObject go)
    {
        if (blockPaint)
        {
            return;
        }

        blockPaint = true;
        particle.startColor = currentColor;
        particle.Play();
        sfx.Play();
        GameScript.Get().CancelWindow(go);
        GlobalData.AddMoney(- cost);
        currentColor.a = 1f;
        StartCoroutine(PaintCarWithDelay(currentColor));
        blockPaint = false;
    }

    /// <summary>
    /// XP is granted at once, and the car's colour changes one second later, after the particles
    /// and sound have already started.
    /// </summary>
    public virtual IEnumerator PaintCarWithDelay(Color c)
    {
        GlobalData.xp += 2;
        yield return new WaitForSeconds(1f);
        StartCoroutine(carLoader.SetCarColor(c));
    }

    public virtual void OriginalColor()
    {
        ColorHSV currentHSV = new ColorHSV(originalColor);
        HueSlider.sliderValue = currentHSV.h/359;
        SatSlider.sliderValue = currentHSV.s;
        ValSlider.sliderValue = currentHSV.v;
    }

    public virtual void Quit()
    {
        inited = false;
        StartCoroutine(GameScript.Get().PaintShopDone());
    }

    public virtual void OnSliderChange(float stepVal)
    {
    }
}
