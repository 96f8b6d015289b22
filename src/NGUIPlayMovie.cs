/*
 * On Awake, takes the movie texture shown by this object's UITexture, sets it to loop and starts
 * it.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUIPlayMovie : MonoBehaviour
{
    public virtual void Awake()
    {
        MovieTexture movie = ((UITexture)((Component)this).GetComponent(typeof(UITexture))).mainTexture as MovieTexture;
        movie.loop = true;
        movie.Play();
    }
}
