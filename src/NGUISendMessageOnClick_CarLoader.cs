using System;
using UnityEngine;

/// <summary>
/// On click, sends the named message with the assigned CarLoader as its argument to obj. If obj is
/// not set, it goes to the GameScript instance's object.
/// </summary>
[Serializable]
public class NGUISendMessageOnClick_CarLoader : MonoBehaviour
{
    public GameObject obj;

    public string SendMessageFunct;

    public CarLoader SendMessageParam;

    public virtual void OnClick()
    {
        // An empty function name means the click sends nothing.
        if (SendMessageFunct != string.Empty)
        {
            if (!(bool)obj)
            {
                ((Component)GameScript.Get()).SendMessage(SendMessageFunct, SendMessageParam);
            }
            else
            {
                obj.SendMessage(SendMessageFunct, SendMessageParam);
            }
        }
    }
}
