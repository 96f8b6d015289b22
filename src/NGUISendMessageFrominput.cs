/*
 * On click, sends the input field's current text with the named message to obj. Here obj must be
 * set, because there is no fallback.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUISendMessageFrominput : MonoBehaviour
{
    public GameObject obj;

    public UIInput input;

    public string SendMessageFunct;

    public virtual void OnClick()
    {
        if (SendMessageFunct != string.Empty)
        {
            obj.SendMessage(SendMessageFunct, input.text);
        }
    }
}
