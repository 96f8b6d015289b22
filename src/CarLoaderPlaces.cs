/*
 * Tracks garage spots: places holds a Transform per spot, occupied marks taken spots, and
 * carLoaders holds three loaders tied to the save keys #CarSetup1..3. Get lazily finds the scene's
 * instance. FindFreePlaceInGarage_fromFile pairs a free save slot with a spot, using the places
 * stored via ES2 under the current profile. FindFreePlaceInGarage_Adv instead pairs an idle loader
 * with a spot taken from the runtime occupied flags.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GaragePlace
{
	public int placeNo;
	public string file;
}

[System.Serializable]
public class CarLoaderPlaces : MonoBehaviour
{
	public Transform[] places;
	public CarLoader[] carLoaders;
	bool[] occupied = new bool[10];
	
	[System.NonSerialized]
	private static CarLoaderPlaces m_Instance;
	
	public static CarLoaderPlaces Get()
	{
		if (m_Instance == null)
			m_Instance = (CarLoaderPlaces)FindObjectOfType(typeof(CarLoaderPlaces));
		return m_Instance;
	}
	
	public static GaragePlace FindFreePlaceInGarage_fromFile()
	{
	    // Keys are per profile, e.g. profile 2 reads "profile2/#CarSetup1?tag=place".
	    string gsPrefix = "profile" + GameSettings.selectedProfile.ToString() + "/";
	    
		bool bGarageOccupied1 = false;
		bool bGarageOccupied2 = false;
		bool bGarageOccupied3 = false;
        int iGarageOccupied1 = -1;
        int iGarageOccupied2 = -1;
        int iGarageOccupied3 = -1;
        // Places 0..9 and the parking, 10.
        bool[] bGarageOccupied = new bool[11];
        for(int i=0; i<11; i++)
            bGarageOccupied[i] = false;
		
		// An existing place key marks the slot used and also marks its stored place index as
		// taken; indices 0..10 fit the array.
		if(ES2.Exists(gsPrefix + "#CarSetup1?tag=place"))
		{
			bGarageOccupied1 = true;
			iGarageOccupied1 = ES2.Load<int>(gsPrefix + "#CarSetup1?tag=place");
            bGarageOccupied[iGarageOccupied1] = true;
		}
		if(ES2.Exists(gsPrefix + "#CarSetup2?tag=place"))
		{
			bGarageOccupied2 = true;
			iGarageOccupied2 = ES2.Load<int>(gsPrefix + "#CarSetup2?tag=place");
            bGarageOccupied[iGarageOccupied2] = true;
		}
		if(ES2.Exists(gsPrefix + "#CarSetup3?tag=place"))
		{
			bGarageOccupied3 = true;
			iGarageOccupied3 = ES2.Load<int>(gsPrefix + "#CarSetup3?tag=place");
            bGarageOccupied[iGarageOccupied3] = true;
		}
		
		if(bGarageOccupied1==true && bGarageOccupied2==true && bGarageOccupied3==true)
		{
		    GaragePlace gp = new GaragePlace();
			gp.placeNo = -1;
			return gp;
		}
		else
		{
		    // Later hits overwrite earlier ones, so this is the last free spot among places 0..2:
		    // with 0 and 2 taken it gives 1, and with all three taken it gives -1.
		    int iU = -1;
		    for(int i=0; i<3; i++)
		        if(bGarageOccupied[i] == false)
		            iU = i;
		    // The first unused slot, checked in order 1, 2, 3, names the file.
		    if(bGarageOccupied1 == false)
			{
                GaragePlace gp = new GaragePlace();
				gp.placeNo = iU;
				gp.file = "#CarSetup1";
				return gp;
			}
			if(bGarageOccupied2 == false)
			{
                GaragePlace gp = new GaragePlace();
				gp.placeNo = iU;
				gp.file = "#CarSetup2";
				return gp;
			}
	
			if(bGarageOccupied3 == false)
			{
                GaragePlace gp = new GaragePlace();
				gp.placeNo = iU;
				gp.file = "#CarSetup3";
				return gp;
			}
		}
		return null;
	}
	
    public virtual void Awake()
    {
        occupied = new bool[places.Length];
    }

    /// <summary>
    /// Returns t's index in places, or 0 if t is absent, which is the same as the first spot.
    /// </summary>
    public virtual int GetPlaceNumber(Transform t)
    {
        int b = -1;
        foreach (Transform tr in places)
        {
            b = b + 1;
            if (t == tr)
                return b;
        }
        return 0;
    }

    public virtual Transform GetPlaceTransform(int i)
    {
        Transform r;
        // -1, what the searches return when nothing is free, maps to null.
        if (i == -1)
            r = null;
        else
            r = places[i];
        return r;
    }

    public virtual void SetOccupied(int place, bool b)
    {
        occupied[place] = b;
    }

    public virtual bool GetOccupied(int place)
    {
        return occupied[place];
    }

    public virtual bool IsLifter(int place)
    {
        return place == 1 || place == 2;
    }

    public virtual bool IsParking(int place)
    {
        return place == 10;
    }

    public virtual string GetCarLoaderFileName(int no)
    {
        if (no == 0)
            return "#CarSetup1";
        if (no == 1)
            return "#CarSetup2";
        if (no == 2)
            return "#CarSetup3";
        return null;
    }

    /// <summary>
    /// Reverse of GetCarLoaderFileName: maps a save key to its loader, and any other key to null.
    /// </summary>
    public virtual CarLoader GetCarLoader(string file)
    {
        if (file == "#CarSetup1")
            return carLoaders[0];
        if (file == "#CarSetup2")
            return carLoaders[1];
        if (file == "#CarSetup3")
            return carLoaders[2];
        return null;
    }

    public virtual int FindFreePlaceInGarage()
    {
        // Tries spots 2, 0, 1 in that order, returning the first free one or -1 when all are
        // taken.
        return GetOccupied(2) ? (GetOccupied(0) ? (GetOccupied(1) ? -1 : 1) : 0) : 2;
    }

    public virtual GaragePlace FindFreePlaceInGarage_Adv()
    {
        var gp = new GaragePlace();
        // Loaders are tried in order 2, 0, 1. The spot comes from FindFreePlaceInGarage whichever
        // loader was picked, and when all loaders are busy the result is an empty file with -1.
        if (carLoaders[2].carToLoad == string.Empty)
        {
            gp.file = GetCarLoaderFileName(2);
            gp.placeNo = FindFreePlaceInGarage();
            return gp;
        }
        else
        if (carLoaders[0].carToLoad == string.Empty)
        {
            gp.file = GetCarLoaderFileName(0);
            gp.placeNo = FindFreePlaceInGarage();
            return gp;
        }
        else
        if (carLoaders[1].carToLoad == string.Empty)
        {
            gp.file = GetCarLoaderFileName(1);
            gp.placeNo = FindFreePlaceInGarage();
            return gp;
        }
        else
        {
            gp.file = string.Empty;
            gp.placeNo = -1;
            return gp;
        }
    }
}
