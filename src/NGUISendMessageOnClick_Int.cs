using System;
using UnityEngine;

/// <summary>
/// On click, sends the named message with a fixed integer argument to obj. If obj is not set, it
/// goes to the GameScript instance's object.
/// </summary>
[Serializable]
public class NGUISendMessageOnClick_Int : MonoBehaviour
{
    public GameObject obj;

    public string SendMessageFunct;

    public int SendMessageParam;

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
