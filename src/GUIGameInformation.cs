/*
 * Fills the UILabel on the same object according to flags. The build version or build info is set
 * once at Awake. The profile name, save date or localized welcome with the Steam persona name are
 * set every frame. When several flags are set, the last assignment in each method wins.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GUIGameInformation : MonoBehaviour
{
    private UILabel label;
    public bool gameVer;
    public bool gameInfo;
    public bool selectedProfile;
    public bool saveDate;
    public bool welcomeSteam;

    public virtual void Awake()
    {
        // Requires a UILabel on this GameObject.
        label = (UILabel) GetComponent(typeof(UILabel));
        if (gameVer)
            label.text = GlobalData._BuildVersion;
        if (gameInfo)
            label.text = GlobalData._BuildInfo;
    }
    
    public virtual void Update()
    {
        if (selectedProfile)
            label.text = GameSettings.selectedProfileName;
        if (saveDate)
            label.text = GlobalData.saveDate;
        if (welcomeSteam)
            label.text = Localization.instance.Get("M_Welcome") + " " + SteamScript.personaName;
    }
    
    public virtual void Main()
    {
    }
}
