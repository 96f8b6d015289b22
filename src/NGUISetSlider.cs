/*
 * On Awake, sets the slider on this object to the current global audio volume.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUISetSlider : MonoBehaviour
{
    private UISlider slider;

    public virtual void Awake()
    {
        slider = (UISlider)((Component)this).GetComponent(typeof(UISlider));
        slider.sliderValue = AudioListener.volume;
    }
}
