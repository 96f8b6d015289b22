/*
 * On click, sends the named message with a fixed string argument to obj. If obj is not set, it
 * goes to the GameScript instance's object.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUISendMessageOnClick : MonoBehaviour
{
    public GameObject obj;

    public string SendMessageFunct;

    public string SendMessageParam;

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
