/*
 * Serializable record of one job: an id, an XP value, a car file and colour, two condition values,
 * flag tables marking which types and subtypes are involved, and the list of parts.
 */
using System;
using UnityEngine;

[Serializable]
public class Job
{
    public int id;
    public int forXP;
    public string carFile;
    public Color carColor;

    public float globalCondition;
    public float otherPartsCondition;

    public bool[] jobType;
    public bool[,] jobSubType;

    public JobPart[] jobParts;
    public int jobPartsCount;
    
    public Job()
    {
        // The constructor starts the car file empty, the colour white and both conditions at 1.0;
        // jobParts stays null until assigned.
        carFile = "";
        carColor = Color.white;
        globalCondition = 1.0f;
        otherPartsCondition = 1.0f;
        
        // jobType has six flags; jobSubType uses the same size of six for its first index and
        // holds ten flags for each.
        jobType = new bool[6];
        jobSubType = new bool[6,10];
    }
}
