using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Draws a menu button and a key-rebinding window, each fading with its own alpha.
/// </summary>
public class UIDemo : MonoBehaviour {

    //represents current key bind information
    KeyEditInfo keyEditInfo;

    bool showGameSettings;
    float gameSettingsAlpha;

    bool showMenu = true;
    float menuAlpha = 1;

    void Start()
    {
        keyEditInfo = new KeyEditInfo();
    }

    void OnGUI()
    {
        GUIDrawMenu();
        GUIDrawGameSettings();        
    }

    //draws game's menu
    void GUIDrawMenu()
    {
        // Fades in at twice the rate it fades out; Lerp only approaches its target and never lands
        // on it exactly.
        if(showMenu)
            menuAlpha = Mathf.Lerp(menuAlpha, 1, Time.deltaTime * 4);
        else
            menuAlpha = Mathf.Lerp(menuAlpha, 0, Time.deltaTime * 2);

        if(!showMenu && menuAlpha <= 0.01f)
            return;

        Color oldColor = GUI.color;
        Color newColor = oldColor;
        newColor.a = menuAlpha;
        GUI.color = newColor;

        if(GUI.Button(new Rect(20, 20, 177, 35), "Game Settings"))
        {
            //if player clicked game settings then
            //show game settings window and hide menu
            showGameSettings = true;
            showMenu = false;
        }
    }

    //draws game settings window, handles game settings
    void GUIDrawGameSettings()
    {
        if(showGameSettings)
            gameSettingsAlpha = Mathf.Lerp(gameSettingsAlpha, 1, Time.deltaTime * 4);
        else
            gameSettingsAlpha = Mathf.Lerp(gameSettingsAlpha, 0, Time.deltaTime * 2);

        // Keeps drawing while fading out and stops once alpha is 0.01 or less.
        if(!showGameSettings && gameSettingsAlpha <= 0.01f)
            return;

        Color oldColor = GUI.color;
        Color newColor = oldColor;
        newColor.a = gameSettingsAlpha;
        GUI.color = newColor;
        
        //i know this is just... way too ugly and hard to work with,
        //but i just couldn't come up with any better way of doing this
        int w = Screen.width/2 - 318;
        int h = Screen.height/2 - 268;
        GUI.Box(new Rect(w, h, 636, 536), "Game Settings");

        if(GUI.Button(new Rect(w + 229, h + 443, 177, 35), "Close"))
        {
            if(showGameSettings)
            {
                showGameSettings = false;
                showMenu = true;
                // Replacing the info drops any rebind that is still waiting for input.
                keyEditInfo = new KeyEditInfo();
            }
        }

        w += 58; 
        h += 89; 
        int i = 0;
        foreach(KeyValuePair<string, List<InputCode>> k in Rebind.keys.Dictionary)
        {
            if(!keyEditInfo.editing)
            {
                //draw current actions and their assigned keys
                GUI.Label(new Rect(w, h, 140, 20), k.Key);

                // Only the first key of each action is shown and rebound, so every list needs at
                // least one entry.
                if(GUI.Button(new Rect(w + 165, h - 2, 80, 23), k.Value[0].ToString()))
                {
                    //set current key binding information
                    keyEditInfo = new KeyEditInfo(k.Key, 0);
                    keyEditInfo.editing = true;
                }
            }
            else
            {
                // The action being rebound shows a prompt instead of its button, and another row's
                // button switches the target.
                if(keyEditInfo.actionName == k.Key)
                {
                    //store the size of default unity label, so i can right next to it
                    //draw a label saying "Press any key"
                    Vector2 labelSize = GUI.skin.GetStyle("Label").CalcSize(new GUIContent(k.Key + ":"));

                    GUI.Label(new Rect(w, h, labelSize.x, 20), k.Key + ":");
                    GUI.Label(new Rect(w + labelSize.x + 10, h, 100, 20), "Press any key");
                }
                else
                {
                    GUI.Label(new Rect(w, h, 140, 20), k.Key);

                    if(GUI.Button(new Rect(w + 165, h - 2, 80, 23), k.Value[0].ToString()))
                    {
                        //set current key binding information
                        keyEditInfo = new KeyEditInfo(k.Key, 0);
                        keyEditInfo.editing = true;
                    }
                }
            }

            i++;
            // Rows 1 to 10 each move down 25, so subtracting 250 after row 11 starts a second
            // column level with the first row.
            if(i == 11)
            {
                w += 280;
                h -= 250;
            }
            else
            {
                h += 25;
            }
        }

        if(GUI.Button(new Rect(w, h - 2, 245, 23), "Restore default settings"))
        {
            Rebind.RestoreDefaultKeys();
            keyEditInfo.editing = false;
        }

        //polls for input from keyboard
        if(keyEditInfo.editing)
        {
            // A bind ends editing at once, so later OnGUI passes in this frame neither poll nor
            // bind and save again.
            if(PollForInput() == false)
            {
                keyEditInfo.editing = false;
                StartCoroutine(AllowKeys());
            }
        }

    }

    IEnumerator AllowKeys()
    {
        yield return null;
        keyEditInfo.editing = false;
    }

    bool PollForInput()
    {
        //gets current input from player
        InputCode input = CheckInput();

        //if there is an input then bind it
        if(input != InputCode.None)
        {
            Rebind.BindKeyToAction(keyEditInfo.actionName, input, keyEditInfo.listIndex);
            Rebind.keyBindsSerializer.Save(Rebind.keys.Dictionary);
            return false;
        }
        else
        {
            return true;
        }
    }

    InputCode CheckInput()
    {
        int i = 0;
        InputCode c = 0;
        // Shift wins over any other input, so either Shift key binds as LeftShift and no
        // Shift-modified input can be bound.
        if(Event.current.shift)
        {
            return InputCode.LeftShift;
        }
        else if(Event.current.isKey)
        {
            // Relies on InputCode using the same numeric values as KeyCode.
            i = (int)Event.current.keyCode;
            c = (InputCode)i;
            return c;
        }
        else if(Event.current.type == EventType.ScrollWheel)
        {
            return (Event.current.delta.y > 0 ? InputCode.MouseScrollUp : InputCode.MouseScrollDown);
        }
        else if(Event.current.isMouse)
        {
            // Relies on the mouse entries following Mouse0 in order, so button 2 gives Mouse0 + 2.
            i = (int)InputCode.Mouse0 + Event.current.button;
            c = (InputCode)i;
            return c;
        }

        return InputCode.None;
    }
}
