/*
 * Serializable data for one part entry of a job, with a type, subtype, part list, description and
 * per-part progress arrays.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


[Serializable]
public class JobPart
{
    public int  type;
    public int  subtype;
    public int  partsCount;
    public List<int>   partList;
    public string desc;
    public bool  easyMode;

    public bool     _done;      
    public bool[]   _partdone;
    public bool[]   _partfound; 
    public string[] _name;
    
    public JobPart()
    {
        // Only desc is set here; partList and the three arrays stay null until filled.
        desc = "";
    }
}
