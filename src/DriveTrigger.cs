/*
 * A course checkpoint whose flags DriveLogic polls. enter becomes true when a collider whose
 * parent is tagged Car enters. brake becomes true while such a car stays inside with its parent
 * rigidbody's squared speed below 1, i.e. under 1 m/s. Neither flag is ever reset.
 */
using System;
using UnityEngine;

[Serializable]
public class DriveTrigger : MonoBehaviour
{
    public bool enter;
    public bool brake;
    
    public virtual void Awake()
    {
        // Starts inactive until DriveLogic activates it.
        active = false;
    }
    
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.transform.parent.tag == "Car")
            enter = true;
    }
    
    public virtual void OnTriggerStay(Collider other)
    {
        if (other.transform.parent.tag == "Car")
            {
                if (other.transform.parent.rigidbody.velocity.sqrMagnitude < 1)
                    brake = true;
            }
    }
    
    public virtual void Main()
    {
    }
}
