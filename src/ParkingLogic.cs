/*
 * Runs the parking lot scene: each CarLoader in parkingPlace is filled from a save slot numbered
 * from startLoadFrom, and the camera points at one occupied place at a time. Next and previous
 * browsing skip empty places and wrap around, and carNo is shared by browsing and by moving a car
 * to the garage. A move frees the car's slot in GameScript.parkingOccupied, saves the car into the
 * garage, deletes its parking save and selects another car. Quit fades out and loads the garage
 * scene.
 */
using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ParkingLogic : MonoBehaviour
{
    public CarLoader[] parkingPlace;

    public CameraParking cam;

    /// <summary>
    /// Starts at -1 so the first NextCar lands on place 0, or on the first occupied place after it.
    /// </summary>
    private int carNo = -1;

    public UIButton buttonNext;

    public UIButton buttonPrev;

    public UIButton buttonMove;

    public GameObject gui_askPanel;

    public bool loadingScene;

    public int startLoadFrom;

    public virtual IEnumerator Quit()
    {
        // Stops a second Quit from starting another fade and scene load.
        if (loadingScene)
        {
            yield break;
        }

        loadingScene = true;
        ScreenFader.Get().FadeToBlack(1f);
        yield return new WaitForSeconds(1f);
        Loading.LoadScene("garaz");
    }

    public virtual void Start()
    {
        StartCoroutine(Init());
    }

    public virtual void CheckButtons()
    {
        if (!IsAnyCarInParking())
        {
            buttonNext.isEnabled = false;
            buttonPrev.isEnabled = false;
            buttonMove.isEnabled = false;
        }
    }

    public virtual IEnumerator Init()
    {
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Start();
        int index = startLoadFrom;
        CarLoader[] carLoaderArray1 = parkingPlace;
        int len1 = ((Array) carLoaderArray1).Length;
        // Places load one after another: each load is started, then polled every frame until it
        // reports done, then the car is positioned. So place i reads slot startLoadFrom + i.
        for (int i = 0; i < len1; i++)
        {
            CarLoader cid = carLoaderArray1[i];
            StartCoroutine(cid.LoadCarFromFile("parking" + index));
            GlobalData.SetLoadingBonusText(cid.GetName());
            while (true)
            {
                yield return null;
                if (cid.IsLoadedFromFile())
                {
                    break;
                }
            }

            cid.PlaceAtPosition();
            index++;
        }

        bool loaded = false;
        // Rechecks all places every half second until each one reports loaded, so this always
        // waits at least half a second.
        while (!loaded)
        {
            loaded = true;
            CarLoader[] carLoaderArray2 = parkingPlace;
            int frm = 0;
            int len2 = ((Array) carLoaderArray2).Length;
            for (int i = frm; i < len2; i++)
            {
                CarLoader cid = carLoaderArray2[i];
                if (!cid.IsLoadedFromFile())
                {
                    loaded = false;
                }
            }

            yield return new WaitForSeconds(0.5f);
        }

        if (IsAnyCarInParking())
        {
            NextCar();
        }
        else
        {
            buttonNext.isEnabled = false;
            buttonPrev.isEnabled = false;
            buttonMove.isEnabled = false;
        }

        ScreenFader.Get().FadeToScreen(1f);
        stopWatch.Stop();
        UnityEngine.Debug.Log("Parking load Time: " + stopWatch.Elapsed);
    }

    public virtual bool IsAnyCarInParking()
    {
        bool isAny = false;
        CarLoader car;
        CarLoader[] carLoaderArray = parkingPlace;
        int len = ((Array) carLoaderArray).Length;
        for (int i = 0; i < len; i++)
        {
            car = carLoaderArray[i];
            // A place counts as occupied when it has a car name to load.
            if (car.carToLoad != string.Empty)
            {
                isAny = true;
            }
        }

        return isAny;
    }

    public virtual void NextCar()
    {
        if (!IsAnyCarInParking())
        {
            return;
        }

        carNo++;
        if (carNo > parkingPlace.Length - 1)
        {
            carNo = 0;
        }

        int newCarNo = carNo;
        // Skips empty places going forward, wrapping around. The early return above guarantees an
        // occupied place exists, so the loop ends. Example: with three places and only place 2
        // filled, carNo -1 becomes 0, then skips to 1 and then 2.
        while (parkingPlace[newCarNo].carToLoad == string.Empty)
        {
            newCarNo++;
            if (newCarNo > parkingPlace.Length - 1)
            {
                newCarNo = 0;
            }
        }

        carNo = newCarNo;
        cam.target = parkingPlace[carNo].transform;
    }

    public virtual void PrevCar()
    {
        if (!IsAnyCarInParking())
        {
            return;
        }

        carNo--;
        if (carNo < 0)
        {
            carNo = parkingPlace.Length - 1;
        }

        int newCarNo = carNo;
        // Works like NextCar but scans backward, wrapping from 0 to the last place.
        while (parkingPlace[newCarNo].carToLoad == string.Empty)
        {
            newCarNo--;
            if (newCarNo < 0)
            {
                newCarNo = parkingPlace.Length - 1;
            }
        }

        carNo = newCarNo;
        cam.target = parkingPlace[carNo].transform;
    }

    public virtual void MoveToGarage()
    {
        GaragePlace findedFreePlace = CarLoaderPlaces.FindFreePlaceInGarage_fromFile();
        // A place number of -1 means the garage has no free place, so the player is shown a
        // message instead.
        if (findedFreePlace.placeNo == -1)
        {
            InformationWindow("GUI_CarsLimitInGarage");
        }
        else
        {
            MoveCarToGarage(findedFreePlace.placeNo, findedFreePlace.file);
        }
    }

    public virtual void MoveCarToGarage(int place, string file)
    {
        // parkingOccupied is indexed by the global slot number, which is the shown place offset by
        // startLoadFrom.
        GameScript.parkingOccupied[carNo + startLoadFrom] = false;
        parkingPlace[carNo].SetupLoadPlace(place);
        // The car is saved to the garage file before DeleteCar clears it from the place.
        parkingPlace[carNo].SaveCarToFile(file, false);
        parkingPlace[carNo].DeleteCar();
        CheckButtons();
        string profilePath = "profile" + GameSettings.selectedProfile + "/";
        ES2.Save<bool>(GameScript.parkingOccupied, profilePath + "garage?tag=parkingOccupied");
        // Removes this slot's parking save, which ParkingMenu checks with ES2.Exists when it lists
        // parked cars.
        ES2.Delete("profile" + GameSettings.selectedProfile + "/parking" + (carNo + startLoadFrom));
        // The selection moves on to a car still on the lot, if any.
        NextCar();
    }

    public virtual void InformationWindow(string text)
    {
        UnityEngine.Object subChild = Resources.Load("InformationWindow");
        GameObject go = NGUITools.AddChild(gui_askPanel, (GameObject) subChild);
        // The window sits at local z -8 under gui_askPanel, and its Yes button only closes it.
        go.transform.localPosition = new Vector3((float) 0, (float) 0, (float) (-8));
        ((UILabel) go.transform.FindChild("question").GetComponent(typeof(UILabel))).text = Localization.instance.Get(text);
        UIEventListener.Get(((Component) go.transform.FindChild("YesButton")).gameObject).onClick = CancelWindow;
    }

    public virtual void CancelWindow(GameObject go)
    {
        // go is the clicked button, so destroying its parent removes the whole window.
        Destroy(((Component) go.transform.parent).gameObject);
    }

    public virtual void Update()
    {
        // Set every frame so the cursor stays unlocked and hidden in this scene.
        Screen.lockCursor = false;
        Screen.showCursor = false;
    }
}
