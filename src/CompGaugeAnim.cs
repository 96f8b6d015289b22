/*
 * A component whose Start and Update hooks are both empty.
 */
using UnityEngine;

[System.Serializable]
public class CompGaugeAnim : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
