/*
 * Each frame, shows the slider value times multiplier plus additer in the label, with " %" added
 * when asPercent is set.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUISetSliderText : MonoBehaviour
{
    public UISlider slider;

    public UILabel label;

    public bool asPercent;

    public float multiplier;

    public float additer;

    public NGUISetSliderText()
    {
        // multiplier starts at 1 and additer at 0, so by default the label shows the raw slider
        // value.
        multiplier = 1f;
    }

    public virtual void Awake()
    {
        if (!(bool)label)
        {
            // Falls back to the UILabel on this object when no label was assigned.
            label = (UILabel)((Component)this).GetComponent(typeof(UILabel));
        }
    }

    public virtual void Update()
    {
        if (!((Behaviour)this).enabled)
        {
            return;
        }
        // For example, sliderValue 0.5 with multiplier 100 and additer 0 shows "50", or "50 %"
        // with asPercent.
        label.text = (slider.sliderValue * multiplier + additer).ToString();
        if (asPercent)
        {
            label.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(label.text, " %");
        }
    }
}
