// The host's NGUI driver: click, hover, type, choose, slide and screen act on the interface as the interface camera and a player would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NguiDriver
{
	// The object under the pointer: the next hover or click elsewhere first sends it OnHover(false).
	static GameObject hovered;

	public static string Run(string cmd, string arg)
	{
		arg = (arg ?? "").Trim();
		string output;
		switch (cmd)
		{
			case "click": output = Click(arg); break;
			case "hover": output = Hover(arg); break;
			case "type": output = Type(arg); break;
			case "choose": output = Choose(arg); break;
			case "slide": output = Slide(arg); break;
			case "screen": return Screen();
			default: return null;
		}
		// The action happens within a frame, as the interface camera's does; the frame is run, so
		// that what it destroys or loads is done before the next command.
		Driver.Frames(1);
		return output;
	}

	// An object by name or path ('/'-joined names, each the parent of the next), the first active
	// one, else the first inactive one (so that it can be refused); PATH#N: the N-th such object.
	public static GameObject Find(string path)
	{
		Match m = Regex.Match(path, @"^(.+)#(\d+)$");
		int nth = m.Success ? int.Parse(m.Groups[2].Value) : 1;
		if (m.Success) path = m.Groups[1].Value;
		return Engine.FindPath(path, false, nth) ?? Engine.FindPath(path, true, nth);
	}

	// PATH then more words: the longest leading words that name an object holding T; the rest is
	// the value.
	static T FindWith<T>(string arg, out string rest) where T : Component
	{
		string[] w = arg.Split(' ');
		for (int n = w.Length; n >= 1; n--)
		{
			GameObject go = Find(string.Join(" ", w, 0, n));
			if (go != null && go.GetComponent<T>() != null)
			{
				rest = string.Join(" ", w, n, w.Length - n);
				return go.GetComponent<T>();
			}
		}
		rest = null;
		return null;
	}

	// Why the pointer cannot reach the object, or null when it can.
	static string Refusal(GameObject go, string path)
	{
		if (!go.activeInHierarchy) return "refused: " + path + " is inactive";
		Collider c = go.collider;
		if (c == null) return "refused: " + path + " has no collider";
		if (!c.enabled) return "refused: " + path + " has its collider off";
		UIButton b = go.GetComponent<UIButton>();
		if (b != null && !b.isEnabled) return "refused: " + path + " is a disabled button";
		return null;
	}

	static void PointAt(GameObject go)
	{
		if (hovered == go) return;
		if (hovered != null) hovered.SendMessage("OnHover", false, SendMessageOptions.DontRequireReceiver);
		hovered = go;
		go.SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver);
	}

	// The pointer moves onto the object (OnHover) and clicks it: OnClick to its scripts (a check
	// box toggles, a UIEventListener calls its delegate).
	static string Click(string path)
	{
		GameObject go = Find(path);
		if (go == null) return "click: no object " + path;
		string no = Refusal(go, path);
		if (no != null) return no;
		PointAt(go);
		if (go.activeInHierarchy) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return "clicked " + path;
	}

	static string Hover(string path)
	{
		GameObject go = Find(path);
		if (go == null) return "hover: no object " + path;
		string no = Refusal(go, path);
		if (no != null) return no;
		PointAt(go);
		return "hovered " + path;
	}

	// Puts TEXT in the field and submits it, as typing and Enter.
	static string Type(string arg)
	{
		string text;
		UIInput input = FindWith<UIInput>(arg, out text);
		if (input == null) return "type: no input field in " + arg;
		string no = Refusal(input.gameObject, input.name);
		if (no != null) return no;
		input.selected = true;
		input.text = text;
		input.Submit();
		return "typed \"" + text + "\" into " + input.name;
	}

	static string Choose(string arg)
	{
		string item;
		UIPopupList popup = FindWith<UIPopupList>(arg, out item);
		if (popup == null) return "choose: no popup list in " + arg;
		string no = Refusal(popup.gameObject, popup.name);
		if (no != null) return no;
		if (!popup.items.Contains(item))
			return "refused: " + popup.name + " has no item \"" + item + "\" (items: " + string.Join(", ", popup.items) + ")";
		popup.selection = item;
		return "chose \"" + item + "\" in " + popup.name;
	}

	static string Slide(string arg)
	{
		string val;
		UISlider slider = FindWith<UISlider>(arg, out val);
		if (slider == null) return "slide: no slider in " + arg;
		string no = Refusal(slider.gameObject, slider.name);
		if (no != null) return no;
		float v;
		if (!float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return "slide: not a number: " + val;
		slider.sliderValue = v;
		return slider.name + " = " + slider.sliderValue.ToString(CultureInfo.InvariantCulture);
	}

	// Every label the player can see, "path: text", in tree order: the object is active, the
	// label enabled and not transparent, its panel (the nearest above) enabled with alpha > 0.
	// Colour codes such as [FFCC00] and [-] are left out; line breaks show as " | ".
	static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject root in Engine.Roots()) Labels(root.transform, root.name, sb);
		return sb.ToString().TrimEnd('\n');
	}

	static readonly Regex codes = new Regex(@"\[[0-9A-Fa-f]{6}\]|\[-\]");

	static void Labels(Transform t, string path, StringBuilder sb)
	{
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy) return;
		foreach (UILabel label in go.GetComponents<UILabel>())
		{
			if (!label.enabled || label.color.a <= 0f || string.IsNullOrEmpty(label.text)) continue;
			UIPanel panel = null;
			for (Transform p = t; p != null && panel == null; p = p.parent) panel = p.GetComponent<UIPanel>();
			if (panel != null && (!panel.enabled || panel.alpha <= 0f)) continue;
			string text = codes.Replace(label.text, "").Replace("\r", "").Replace("\n", " | ");
			sb.Append(path).Append(": ").Append(text).Append('\n');
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			Labels(c, path + "/" + c.name, sb);
		}
	}
}
