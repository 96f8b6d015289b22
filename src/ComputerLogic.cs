/*
 * Follows GameScript's mode each frame and moves the computer camera between drawing into its
 * original render texture and drawing to the screen. It also hands mouse input between the
 * computer's UICamera and the normal GUI's. compTunedOn records the last requested state and is
 * set at the start of each coroutine, so the next Update sees it and starts no second switch.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ComputerLogic : MonoBehaviour
{
    public Camera compCam;
    public UICamera compCamUICamera;
    public UICamera normalGUIUICamera;

    float showTimer;

    RenderTexture oldCompRT;

    bool compTunedOn;

    /// <summary>
    /// Starting as on means the first Update in any mode other than Computer or ComputerChiptune
    /// begins switching the computer off.
    /// </summary>
    public ComputerLogic()
    {
        compTunedOn = true;
    }

    public virtual void Start()
    {
        if (compCam)
            oldCompRT = compCam.targetTexture;
    }

    public virtual void SetcompTunedOn(bool b)
    {
        compTunedOn = b;
    }

    public virtual IEnumerator TurnOffLaptop()
    {
        compTunedOn = false;
        // The laptop-off state keeps the camera active but draws into the saved texture again,
        // unlike TurnOffComp, which also disables and deactivates it.
        compCam.targetTexture = oldCompRT;
        yield return new WaitForEndOfFrame();
        compCam.gameObject.active = true;
        compCamUICamera.useMouse = false;
    }

    public virtual IEnumerator TurnOnLaptop()
    {
        compTunedOn = true;
        compCam.gameObject.active = false;
        yield return new WaitForEndOfFrame();
        // A null target texture makes the camera draw to the screen; the object is reactivated a
        // frame later.
        compCam.targetTexture = null;
        compCamUICamera.useMouse = true;
        yield return new WaitForEndOfFrame();
        compCam.gameObject.active = true;
    }

    public virtual IEnumerator TurnOffComp()
    {
        compTunedOn = false;
        compCam.enabled = false;
        compCam.targetTexture = oldCompRT;
        yield return new WaitForEndOfFrame();
        compCam.gameObject.active = false;
        compCamUICamera.useMouse = false;
        normalGUIUICamera.useMouse = true;
    }

    public virtual IEnumerator TurnOnComp()
    {
        compTunedOn = true;
        compCam.enabled = true;
        compCam.targetTexture = null;
        compCamUICamera.useMouse = true;
        normalGUIUICamera.useMouse = false;
        yield return new WaitForEndOfFrame();
        compCam.gameObject.active = true;
    }

    public virtual void Update()
    {
        if (GameScript.Get().mode != gameMode.ComputerChiptune && GameScript.Get().mode != gameMode.ChipTune)
        {
            if (GameScript.Get().mode == gameMode.Computer)
            {
                if (!compTunedOn)
                    StartCoroutine(TurnOnComp());
            }
            else
            {
                if (compCam && compTunedOn)
                    StartCoroutine(TurnOffComp());
            }
        }
        if (GameScript.Get().mode == gameMode.ComputerChiptune && !compTunedOn)
            StartCoroutine(TurnOnLaptop());
        if (GameScript.Get().mode == gameMode.ChipTune && compTunedOn)
            StartCoroutine(TurnOffLaptop());
    }
}
