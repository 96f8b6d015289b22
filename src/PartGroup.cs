/*
 * Draws an editor gizmo at this object's position when showPivot is set. It shows a small cube at
 * the pivot and two one-unit lines along the world up and forward axes, each centred on the pivot
 * and capped with small cubes at both ends, in half-transparent white.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PartGroup : MonoBehaviour
{
    public bool showPivot;

    public virtual void OnDrawGizmos()
    {
        if (showPivot)
        {
            Gizmos.color = new Color(1, 1, 1, 0.5f);
            Gizmos.DrawWireCube(transform.position, new Vector3(0.01f, 0.01f, 0.01f));
            Vector3 upVec = Vector3.up*0.5f;
            Gizmos.DrawLine(transform.position - upVec, transform.position + upVec);
            Gizmos.DrawWireCube(transform.position - upVec, new Vector3(0.01f, 0.01f, 0.01f));
            Gizmos.DrawWireCube(transform.position + upVec, new Vector3(0.01f, 0.01f, 0.01f));
            Vector3 forwardVec = Vector3.forward*0.5f;
            Gizmos.DrawLine(transform.position - forwardVec, transform.position + forwardVec);
            Gizmos.DrawWireCube(transform.position - forwardVec, new Vector3(0.01f, 0.01f, 0.01f));
            Gizmos.DrawWireCube(transform.position + forwardVec, new Vector3(0.01f, 0.01f, 0.01f));
        }
    }
}
