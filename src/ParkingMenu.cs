/*
 * Rebuilds the parked-car lists each time this menu is enabled. Refresh first sets the labels and
 * enabled state of buy-parking buttons 2 and 3 from garage unlocks 10 and 11. It then empties each
 * grid in gui_carTable and fills it with one item per existing parking save. Each item shows the
 * car name and colour and carries its slot number for clicks.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ParkingMenu : MonoBehaviour
{
    public GameObject carItemPrefab;

    public UIGrid[] gui_carTable;

    public UIButton[] buyParkingButton;

    public virtual void OnEnable()
    {
        StartCoroutine(Refresh());
    }

    public virtual IEnumerator Refresh()
    {
        // Without unlock 10, button 2 offers a purchase and button 3 is disabled. With it, button
        // 2 offers a visit and button 3 is enabled, offering a purchase or a visit depending on
        // unlock 11.
        if (!GameScript.Get().GetGarageUnLocks(10))
        {
            ((UILabel) buyParkingButton[2].transform.FindChild("Label").GetComponent(typeof(UILabel))).text =
                Localization.instance.Get("gui_parkingBuy");
            buyParkingButton[3].isEnabled = false;
            ((UILabel) buyParkingButton[3].transform.FindChild("Label").GetComponent(typeof(UILabel))).text =
                Localization.instance.Get("gui_parkingBuy");
        }
        else
        {
            ((UILabel) buyParkingButton[2].transform.FindChild("Label").GetComponent(typeof(UILabel))).text =
                Localization.instance.Get("gui_parkingVisit");
            if (!GameScript.Get().GetGarageUnLocks(11))
            {
                ((UILabel) buyParkingButton[3].transform.FindChild("Label").GetComponent(typeof(UILabel))).text =
                    Localization.instance.Get("gui_parkingBuy");
                buyParkingButton[3].isEnabled = true;
            }
            else
            {
                ((UILabel) buyParkingButton[3].transform.FindChild("Label").GetComponent(typeof(UILabel))).text =
                    Localization.instance.Get("gui_parkingVisit");
                buyParkingButton[3].isEnabled = true;
            }
        }

        string profilePath = "profile" + GameSettings.selectedProfile + "/";
        // fileNo keeps counting across grids, so grid 0 lists slots parking0 to parking5, grid 1
        // lists parking6 to parking11, and so on.
        int fileNo = 0;
        UIGrid[] uIGridArray = gui_carTable;
        int len = ((Array) uIGridArray).Length;
        for (int i = 0; i < len; i++)
        {
            UIGrid grid = uIGridArray[i];
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(grid.gameObject.transform);
            while (enumerator.MoveNext())
            {
                Transform childTransform = (Transform) RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
                // Destroy only takes effect after the current update loop, so the yield below lets
                // the old items disappear before new ones are added.
                Destroy(((Component) childTransform).gameObject);
                UnityRuntimeServices.Update(enumerator, childTransform);
            }

            yield return null;
            for (int ii = 0; ii < 6; ii++)
            {
                // A missing save still advances fileNo so later items keep their slot numbers; the
                // grid just shows fewer items.
                if (!ES2.Exists(profilePath + "parking" + fileNo))
                {
                    fileNo++;
                    continue;
                }

                string carName = ES2.Load<string>(profilePath + "parking" + fileNo + "?tag=carToLoad");
                Color color = ES2.Load<Color>(profilePath + "parking" + fileNo + "?tag=color");
                GameObject go = NGUITools.AddChild(grid.gameObject, carItemPrefab);
                go.transform.localPosition = Vector3.zero;
                // Each item is named after its slot, shows the saved colour made opaque, and sends
                // fileNo as its click parameter.
                go.name = "CarItem" + fileNo;
                ((UILabel) go.transform.FindChild("carName").GetComponent(typeof(UILabel))).text =
                    GlobalData.Get().GetCarName(carName);
                ((UISprite) go.transform.FindChild("colorIcon").GetComponent(typeof(UISprite))).color =
                    new Color(color.r, color.g, color.b, 1f);
                ((NGUISendMessageOnClick_Int) go.transform.GetComponent(typeof(NGUISendMessageOnClick_Int))).SendMessageParam =
                    fileNo;
                fileNo++;
            }

            grid.Reposition();
        }
    }
}
