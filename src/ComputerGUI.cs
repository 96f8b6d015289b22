/*
 * Draws one fixed text label at the screen's top-left in each OnGUI pass.
 */
using UnityEngine;

[System.Serializable]
public class ComputerGUI : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void OnGUI()
    {
        GUI.Label(new Rect(0, 0, 100, 100), "aaaaa");
    }
}
