using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void PaintShopColourSurvivesTheHsvRoundTrip()
	{
		Color c = new Color(0.2f, 0.6f, 0.4f, 1f);
		ColorHSV hsv = new ColorHSV(c);
		Assert.Equal(150f, hsv.h, 3);
		Color back = hsv.ToColor();
		Assert.Equal(c.r, back.r, 3);
		Assert.Equal(c.g, back.g, 3);
		Assert.Equal(c.b, back.b, 3);
	}

	[Fact]
	public void SettingsSliderLabelShowsThePercent()
	{
		World.Fresh();
		GameObject go = new GameObject("Volume");
		UISlider slider = go.AddComponent<UISlider>();
		UILabel label = go.AddComponent<UILabel>();
		NGUISetSliderText text = go.AddComponent<NGUISetSliderText>();
		text.slider = slider;
		text.multiplier = 100f;
		text.asPercent = true;
		slider.sliderValue = 0.5f;
		Host.Run("frames 1");
		Assert.Equal("50 %", label.text);
	}
}
