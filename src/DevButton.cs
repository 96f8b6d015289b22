/*
 * A developer button whose inspector flags choose what a click does: load the menu or a garage
 * scene, toggle the log console, add money, or pass a mission string on. Several flags may be set
 * together, and each one runs in turn on the same click. It also offers helpers that forward text
 * commands to GameScript, or apply cheat strings and then hide the parent panel.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DevButton : MonoBehaviour
{
    public bool goToMenu;
    public bool loadTownCar;
    public bool loadCompactCar;
    public bool loadVanCar;
    public bool loadSedanCar;
    public bool loadSportCar;
    public bool loadLimoCar;
    public bool loadSuvCar;
    public bool loadFamilyCar;
    public bool loadGarage1;
    public bool loadGarage2;
    public bool loadGarage3;
    public bool money;
    public bool examineAll;
    public bool console;
    public bool loadMission;
    public UILabel loadMissionInput;
    
    public virtual void OnClick()
    {
        // The flags are checked independently, not as else-if branches.
        if (goToMenu)
            Application.LoadLevel("menu");
        if (loadGarage1)
            {
                Debug.Log("loadGarage1");
                Application.LoadLevel("garaz1");
            }
        if (loadGarage2)
            {
                Debug.Log("loadGarage2");
                Application.LoadLevel("garaz2");
            }
        if (loadGarage3)
            {
                Debug.Log("loadGarage3");
                Application.LoadLevel("garaz3");
            }
        if (console)
            MyLog.switchConsole();
        if (money)
            GlobalData.money = GlobalData.money + 10000;
        if (loadMission)
            LoadMission(loadMissionInput.text);
    }
    
    public virtual void LoadMission(string str)
    {
    }
    
    public virtual void SendMsgMsg(string str)
    {
        // The first word is sent as a message name to GameScript, and a second word is parsed as a
        // float argument. For example, "Foo 2.5" sends Foo with 2.5. Any words after the second
        // are ignored.
        string[] a_strings = str.Split(' ');
        if (a_strings.Length > 1)
            GameScript.Get().SendMessage(a_strings[0], UnityBuiltins.parseFloat(a_strings[1]));
        else
            GameScript.Get().SendMessage(str);
    }
    
    /// <summary>
    /// Matches exact, case-sensitive strings. An unmatched string changes nothing but still hides
    /// the parent.
    /// </summary>
    public virtual void InGameCommand(string str)
    {
        if (str == "moneyplease")
            GlobalData.money += 20;
        if (str == "moneybigtimeplease")
            GlobalData.money += 200;
        if (str == "imtoolazytogrindxp")
            GlobalData.xp += 50;
        if (str == "flyHigh")
            GameScript.Get().FlyHigh();
        // Hides the parent object after every command, matched or not.
        NGUITools.SetActive(transform.parent.gameObject, false);
    }
    
    public virtual void Main()
    {
    }
}
