/*
 * Runs a car auction: each round picks a random car file, waits for the CarLoader to load it,
 * randomises its paint, wear and parts, drives it to the centre, then runs a countdown in which
 * the player and a simulated rival raise the bid in fixed steps. Update runs the countdown, the
 * rival's bids, the buttons, the camera sway and the labels, while coroutines handle the car's
 * arrival and departure and the winning flow. When the countdown runs out with the player holding
 * the top bid, DestGarage or DestParking picks where the car goes, and then the car is saved and
 * the price deducted. SkipCar resets the shared state and calls AddCar for the next round while
 * carsLeft stays above zero.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AuctionLogic : MonoBehaviour
{
    private CarLoader carLoader;

    private int startingBid;

    private int currentBid;

    /// <summary>
    /// Ceiling the rival will bid up to, set for each car in ShowCar from the car's value.
    /// </summary>
    private int AIMaxBid;

    private float AItimer;

    /// <summary>
    /// Countdown length in seconds; every bid resets AuctionTimer to it, and the time sprite shows
    /// AuctionTimer / BidTime.
    /// </summary>
    private float BidTime = 3f;

    private float AuctionTimer;

    /// <summary>
    /// Countdown value at which the rival may bid; it acts once AuctionTimer drops below this.
    /// </summary>
    private float AInextMove;

    private bool startedAuction;

    private bool carDriving;

    private bool lastBidByPlayer;

    private bool loadingScene;

    public GameObject destinationGO;

    public UIButton destinationGarageButton;

    public UIButton destinationParkingButton;

    /// <summary>
    /// -1 while no destination is chosen, 0 for garage, 10 for parking; FinishAuction polls it and
    /// SkipCar resets it to -1.
    /// </summary>
    private int pickedDestination = -1;

    public UILabel carName;

    public UITexture carTexture;

    public UILabel startingBidLable;

    public UILabel currentBidLabel;

    public UISprite timeSprite;

    public UILabel soldLabel;

    public UILabel carsLeftLabel;

    public UIButton bidButton;

    public UIButton nextCarButton;

    public UIButton quitButton;

    public UISprite[] stars;

    public AudioSource startSfx;

    public AudioSource bidSfx;

    public AudioSource endSfx;

    private int carsLeft;

    /// <summary>
    /// Fixed step added by every bid, whether from the player or the rival.
    /// </summary>
    private int bidAmount = 500;

    private bool skipping;

    /// <summary>
    /// True when a parking place or a garage place is free; Update keeps the bid button off
    /// otherwise.
    /// </summary>
    private bool freePlaces;

    /// <summary>
    /// Set once a won car is saved; Quit then waits for the globals save before changing scene.
    /// </summary>
    public bool wasSave;

    public virtual void Start()
    {
        // Integer Random.Range excludes the upper bound, so each visit offers 5 to 11 cars.
        carsLeft = UnityEngine.Random.Range(5, 12);
        carLoader = (CarLoader)UnityEngine.Object.FindObjectOfType(typeof(CarLoader));
        AddCar();
    }

    public virtual void AddCar()
    {
        lastBidByPlayer = false;
        bidButton.enabled = false;
        soldLabel.enabled = false;
        int num = GameScript.FindFreeParkingPlace();
        GaragePlace garagePlace = CarLoaderPlaces.FindFreePlaceInGarage_fromFile();
        // A free place of either kind is enough; it is checked once per car, before bidding opens.
        if (num != -1 || garagePlace.placeNo != -1)
        {
            freePlaces = true;
        }
        else
        {
            freePlaces = false;
        }
        skipping = false;
        LoadCar();
        // ShowCar waits for the load that LoadCar has just started, so LoadCar must run first.
        StartCoroutine(ShowCar());
    }

    public virtual IEnumerator LoadTexture()
    {
        Texture2D carTexturePrev = null;
        // Polls each frame until GlobalData returns a preview texture for the car being loaded.
        while ((UnityEngine.Object)carTexturePrev == (UnityEngine.Object)null)
        {
            carTexturePrev = GlobalData.Get().GetCarPrev(carLoader.carToLoad);
            yield return null;
        }
        carTexture.mainTexture = carTexturePrev;
        yield break;
    }

    public virtual IEnumerator ShowCar()
    {
        while (!carLoader.IsCarLoaded())
        {
            yield return null;
        }
        yield return new WaitForEndOfFrame();
        StartCoroutine(LoadTexture());
        ColorHSV randomHSV = new ColorHSV(UnityEngine.Random.Range(0f, 256f), UnityEngine.Random.Range(0.1f, 1f), UnityEngine.Random.Range(0.1f, 0.8f));
        Color color = randomHSV.ToColor();
        // The colour's alpha is drawn from the panel-condition range instead of being left opaque.
        color.a = UnityEngine.Random.Range(carLoader.GetPanelsCondition().x, carLoader.GetPanelsCondition().y);
        StartCoroutine(carLoader.SetCarColor(color));
        carLoader.SetRandomMissingPanels();
        carLoader.SetRustRandomParts(carLoader.GetPanelsCondition().x, carLoader.GetPanelsCondition().y);
        carLoader.SetRandomPartsConditions(carLoader.GetPartsCondition().x, carLoader.GetPartsCondition().y);
        carLoader.SetOilLevelAndCondition(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
        carLoader.PlaceAtPosition();
        carLoader.SetupLoadPlace(-1);
        StartCoroutine("DriveToCenter");
        // Value is the car plus its panels, scaled by a per-car modifier; for a value of 10000 the
        // starting bid falls in 2000–6000 and the rival ceiling in 9000–15000.
        int num = carLoader.CalcCarValue() + carLoader.CalcPanelsValue();
        num = (int)((float)num * carLoader.GetUniqueCarValueMod());
        UnityEngine.Debug.Log(RuntimeServices.op_Addition("Car Value ", num));
        startingBid = (int)((float)num * UnityEngine.Random.Range(0.2f, 0.6f));
        // The bid stays 0 until DriveToCenter opens the auction and sets it to startingBid.
        currentBid = 0;
        AIMaxBid = (int)((float)num + UnityEngine.Random.Range((float)(-(float)num) * 0.1f, (float)num * 0.5f));
        UnityEngine.Debug.Log(RuntimeServices.op_Addition("ai max bid :", AIMaxBid.ToString()));
        carName.text = carLoader.GetName();
        // Overall condition times five, rounded; a condition of 0.55 gives 2.75, so 3 yellow stars
        // and 2 gray ones.
        int num2 = (int)Mathf.Round(carLoader.CalcGlobalCondition() * 5f);
        UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(num2, " "), carLoader.CalcGlobalCondition()));
        // Expects stars to hold at least five sprites.
        for (int i = 0; i < 5; i++)
        {
            if (i < num2)
            {
                stars[i].color = Color.yellow;
            }
            else
            {
                stars[i].color = Color.gray;
            }
        }
        ScreenFader.Get().FadeToScreen(1f);
        yield break;
    }

    public virtual void LoadCar()
    {
        UnityEngine.Debug.Log(RuntimeServices.op_Addition("cars count ", GlobalData.CarsData.Length));
        // Picks any car; the checks below replace some files with one from indices 0–14 when the
        // matching SteamScript flag returns false.
        int num = UnityEngine.Random.Range(0, GlobalData.CarsData.Length);
        string text = null;
        text = GlobalData.CarsData[num].file;
        if (text == "car_Kaszlak")
        {
            if (!SteamScript.GetDLC1())
            {
                text = GlobalData.CarsData[UnityEngine.Random.Range(0, 15)].file;
            }
        }
        if (text == "car_SakuraGT20" || text == "car_DelrayCustom" || text == "car_SalemSpectreFastback")
        {
            if (!SteamScript.GetDLC3())
            {
                text = GlobalData.CarsData[UnityEngine.Random.Range(0, 15)].file;
            }
        }
        if (text == "car_BolthornGrandMojave" || text == "car_CastorEarthquake" || text == "car_CastorEarthquakeRex")
        {
            if (!SteamScript.GetDLC4())
            {
                text = GlobalData.CarsData[UnityEngine.Random.Range(0, 15)].file;
            }
        }
        StartCoroutine(carLoader.LoadCar(text));
    }

    public virtual IEnumerator DriveToCenter()
    {
        // Ends at once if there is no loader.
        if (!(bool)carLoader)
        {
            yield break;
        }
        carDriving = true;
        // Ramps rotateWheels toward 2 until the car root passes z = -1, then ramps it down to 0;
        // skipping breaks both loops.
        while (!skipping && carLoader.GetRootPosition().z < -1f)
        {
            carLoader.rotateWheels = HelpClass.FloatGoTo(carLoader.rotateWheels, 2f, 1f);
            yield return null;
        }
        while (!skipping && (double)carLoader.rotateWheels > 0.0)
        {
            carLoader.rotateWheels = HelpClass.FloatGoTo(carLoader.rotateWheels, 0f, 2f);
            yield return null;
        }
        yield return new WaitForSeconds(1f);
        carDriving = false;
        if (!skipping)
        {
            StartCoroutine(carLoader.SwitchCarPart(0, false));
        }
        yield return new WaitForSeconds(1f);
        // Opens bidding with a full countdown and the starting bid, and the rival's first move
        // falls between 2.5 s and 0.5 s remaining.
        startedAuction = true;
        AuctionTimer = BidTime;
        currentBid = startingBid;
        AInextMove = UnityEngine.Random.Range(0.5f, BidTime - 0.5f);
        startSfx.Play();
        yield break;
    }

    public virtual IEnumerator DriveOut()
    {
        if (!(bool)carLoader)
        {
            yield break;
        }
        StartCoroutine(carLoader.SwitchCarPart(0, false));
        // Ramps the wheels up until the car root passes z = 13, checking the loader on every
        // frame.
        while ((bool)carLoader && carLoader.GetRootPosition().z < 13f)
        {
            carLoader.rotateWheels = HelpClass.FloatGoTo(carLoader.rotateWheels, 2f, 1f);
            yield return null;
        }
        // The next car comes only while cars remain; with none left, nothing further starts.
        if (carsLeft > 0)
        {
            StartCoroutine(SkipCar());
        }
        yield break;
    }

    public virtual void PlayerBid()
    {
        bidSfx.Play();
        AuctionTimer = BidTime;
        // With BidTime 3, the rival's next move lands between 2.7 s and 0.9 s remaining, so it can
        // answer each bid before time runs out.
        AInextMove = UnityEngine.Random.Range(BidTime * 0.3f, BidTime * 0.9f);
        currentBid += bidAmount;
        lastBidByPlayer = true;
    }

    public virtual void AIBid()
    {
        bidSfx.Play();
        AuctionTimer = BidTime;
        AInextMove = UnityEngine.Random.Range(BidTime * 0.3f, BidTime * 0.9f);
        currentBid += bidAmount;
        lastBidByPlayer = false;
    }

    public virtual IEnumerator FinishAuction()
    {
        endSfx.Play();
        // Cleared at once so Update, which started this coroutine when the timer hit zero, does
        // not start it again on the next frame.
        startedAuction = false;
        if (lastBidByPlayer)
        {
            soldLabel.enabled = true;
            UnityEngine.Debug.Log("Won");
            quitButton.isEnabled = false;
            NGUITools.SetActive(destinationGO, true);
            // -1 means no free place, and the matching destination button is disabled.
            int place = GameScript.FindFreeParkingPlace();
            if (place == -1)
            {
                destinationParkingButton.isEnabled = false;
            }
            GaragePlace freeGaragePlace = CarLoaderPlaces.FindFreePlaceInGarage_fromFile();
            if (freeGaragePlace.placeNo == -1)
            {
                destinationGarageButton.isEnabled = false;
            }
            // Waits for DestGarage or DestParking to set a choice.
            while (pickedDestination < 0)
            {
                yield return null;
            }
            NGUITools.SetActive(destinationGO, false);
            StartCoroutine("DriveOut");
            if (pickedDestination == 0)
            {
                UnityEngine.Debug.Log("Save To Garage");
                // The load place points at the free garage slot only for the save, then goes back
                // to -1 as ShowCar set it.
                carLoader.SetupLoadPlace(freeGaragePlace.placeNo);
                carLoader.SaveCarToFile(freeGaragePlace.file, false);
                carLoader.SetupLoadPlace(-1);
                GlobalData.Stats_CarsOwned++;
                // The winning bid is deducted only on the save paths.
                GlobalData.AddMoney(-currentBid);
                GlobalData.Get().SaveGlobals();
                wasSave = true;
            }
            if (pickedDestination == 10)
            {
                UnityEngine.Debug.Log("Save To Parking");
                // Parking saves are named parking plus the slot number, such as parking3, and the
                // slot is marked taken in GameScript.parkingOccupied.
                carLoader.SaveCarToFile(RuntimeServices.op_Addition("parking", place), true);
                GameScript.parkingOccupied[place] = true;
                GlobalData.Stats_CarsOwned++;
                GlobalData.AddMoney(-currentBid);
                GlobalData.Get().SaveGlobals();
                wasSave = true;
            }
            quitButton.isEnabled = true;
        }
        else
        {
            StartCoroutine("DriveOut");
        }
        yield break;
    }

    public virtual void DestGarage()
    {
        pickedDestination = 0;
    }

    public virtual void DestParking()
    {
        pickedDestination = 10;
    }

    public virtual IEnumerator SkipCar()
    {
        // Setting skipping breaks DriveToCenter's loops and hides the next-car button during the
        // fade.
        skipping = true;
        ScreenFader.Get().FadeToBlack(1f);
        yield return new WaitForSeconds(1f);
        // StopCoroutine by name only stops coroutines started by name, which is why DriveToCenter
        // and DriveOut are started with strings.
        StopCoroutine("DriveToCenter");
        StopCoroutine("DriveOut");
        // Runs both for the next-car button and after every DriveOut, so each car shown uses up
        // one of carsLeft.
        carsLeft--;
        startedAuction = false;
        AuctionTimer = 0f;
        pickedDestination = -1;
        carDriving = false;
        lastBidByPlayer = false;
        carLoader.DeleteCar();
        // Waits for the end of the frame after DeleteCar before AddCar starts loading the next
        // car.
        yield return new WaitForEndOfFrame();
        AddCar();
        yield break;
    }

    public virtual IEnumerator Quit()
    {
        // Stops repeated quit requests from starting a second fade and scene load.
        if (loadingScene)
        {
            yield break;
        }
        loadingScene = true;
        ScreenFader.Get().FadeToBlack(1f);
        yield return new WaitForSeconds(1f);
        if (wasSave)
        {
            // After a save, waits until GlobalData reports the globals written before the scene
            // changes.
            while (!GlobalData.Get().isSavedGlobals())
            {
                yield return null;
            }
        }
        Loading.LoadScene("garaz");
        yield break;
    }

    public virtual void Update()
    {
        Screen.lockCursor = false;
        Screen.showCursor = false;
        // The player may not outbid themselves. Money must cover the raised bid, current plus
        // bidAmount.
        if (startedAuction && !lastBidByPlayer && GlobalData.money >= currentBid + bidAmount && freePlaces)
        {
            bidButton.isEnabled = true;
        }
        else
        {
            bidButton.isEnabled = false;
        }
        // Skipping is allowed only while bidding is open and the player does not hold the top bid.
        if (carsLeft > 0 && !skipping && startedAuction && !lastBidByPlayer)
        {
            nextCarButton.isEnabled = true;
        }
        else
        {
            nextCarButton.isEnabled = false;
        }
        // Noise-based sway for the camera rotation, zeroed below when GameSettings.headBob is off.
        Vector3 vector = Vector3.Scale(HelpClass.Noise(0.1f), new Vector3(1f, 1f, 1f));
        Vector3 vector2 = Vector3.Scale(HelpClass.Noise(0.1f), new Vector3(0f, 0.0001f, 0.001f));
        Quaternion lhs = Quaternion.Euler(3f, 112f, 0f);
        if (carDriving && (bool)carLoader)
        {
            // While the car drives, the camera turns to follow it, 25 degrees short of facing it
            // and clamped to 112–122 degrees of yaw.
            Vector3 vector3 = carLoader.GetRootPosition() - Camera.main.transform.position;
            float num = Quaternion.LookRotation(vector3, Vector3.up).eulerAngles.y - 25f;
            num = Mathf.Clamp(num, 112f, 122f);
            lhs = Quaternion.Euler(3f, num, 0f);
        }
        if (!GameSettings.headBob)
        {
            vector = Vector3.zero;
            vector2 = Vector3.zero;
        }
        Quaternion rhs = Quaternion.Euler(vector);
        lhs *= rhs;
        // Lerping by deltaTime eases the camera toward the target over several frames.
        Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, lhs, Time.deltaTime);
        if (startedAuction)
        {
            AuctionTimer -= Time.deltaTime;
            // The rival bids only below its ceiling. Below 65% of it, the rival bids each time the
            // timer passes its move point, even over its own bid; from 65% up, it only answers the
            // player. With a ceiling of 10000, at 6000 it may raise itself, but at 7000 it bids
            // only after the player does.
            if (AuctionTimer < AInextMove && currentBid < AIMaxBid)
            {
                if ((float)currentBid < (float)AIMaxBid * 0.65f)
                {
                    AIBid();
                }
                else if ((float)currentBid >= (float)AIMaxBid * 0.65f && lastBidByPlayer)
                {
                    AIBid();
                }
            }
            if (AuctionTimer <= 0f)
            {
                StartCoroutine(FinishAuction());
            }
        }
        startingBidLable.text = RuntimeServices.op_Addition(startingBid.ToString(), Localization.instance.Get("GUI_Waluta"));
        currentBidLabel.text = RuntimeServices.op_Addition(currentBid.ToString(), Localization.instance.Get("GUI_Waluta"));
        // Fill goes from 1 at a fresh bid down to 0 when the countdown ends.
        timeSprite.fillAmount = AuctionTimer / BidTime;
        carsLeftLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.instance.Get("AU_ZostaloAut"), " "), carsLeft.ToString());
    }

    public virtual void Main()
    {
    }
}
