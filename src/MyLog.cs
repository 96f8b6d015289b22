using UnityEngine;

/// <summary>
/// The developer console switch (DevButton): switchConsole turns it on and off, and logs the
/// state.
/// </summary>
[System.Serializable]
public class MyLog : MonoBehaviour
{
	private static bool showConsole;

	public static void switchConsole()
	{
		showConsole = !showConsole;
		Debug.Log("console " + (showConsole ? "on" : "off"));
	}
}
