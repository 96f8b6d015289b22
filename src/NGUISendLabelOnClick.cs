/*
 * On click, sends the label's current text as the argument of the named message to obj. If obj is
 * not set, it sends it to the GameScript instance's object.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUISendLabelOnClick : MonoBehaviour
{
    public GameObject obj;

    public string SendMessageFunct;

    public UILabel SendMessageLabel;

    public virtual void OnClick()
    {
        if (SendMessageFunct != string.Empty)
        {
            // The label text is read at click time, so the argument is whatever the label shows at
            // that moment.
            if (!(bool)obj)
            {
                ((Component)GameScript.Get()).SendMessage(SendMessageFunct, SendMessageLabel.text);
            }
            else
            {
                obj.SendMessage(SendMessageFunct, SendMessageLabel.text);
            }
        }
    }
}
