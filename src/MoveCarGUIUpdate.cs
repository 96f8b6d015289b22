/*
 * Each time the object is enabled, three garage door buttons are turned on or off from the game's
 * unlock flags 0, 8 and 2.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveCarGUIUpdate : MonoBehaviour
{
    public UIButton dynodoor;

    public UIButton paintdoor;

    public UIButton parkingdoor;

    public UIButton pathdoor;

    public virtual void OnEnable()
    {
        paintdoor.isEnabled = GameScript.Get().GetGarageUnLocks(0);
        parkingdoor.isEnabled = GameScript.Get().GetGarageUnLocks(8);
        pathdoor.isEnabled = GameScript.Get().GetGarageUnLocks(2);
    }
}
