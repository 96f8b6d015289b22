/*
 * On click, it can send a named message with a string argument to the object called GameSettings.
 * It then deactivates every panel in DisablePanels and activates every panel in EnablePanels.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUIChangePanelsOnClick : MonoBehaviour
{
    public GameObject[] DisablePanels;

    public GameObject[] EnablePanels;

    public string SendMessageFunct;

    public string SendMessageParam;

    public virtual void OnClick()
    {
        // The message is sent only when a function name is given.
        if (SendMessageFunct != string.Empty)
        {
            GameObject.Find("GameSettings").SendMessage(
                SendMessageFunct, 
                SendMessageParam);
        }

        {
            // Disabling runs before enabling, so a panel listed in both arrays ends up active.
            GameObject[] disable = DisablePanels;
            int i = 0;
            for (int count = disable.Length; 
                i < count; 
                i++)
            {
                GameObject panel = disable[i];
                panel.SetActive(false);
            }
        }

        {
            GameObject[] enable = EnablePanels;
            int j = 0;
            for (int count = enable.Length; 
                j < count; 
                j++)
            {
                GameObject panel = enable[j];
                panel.SetActive(true);
            }
        }
    }
}
