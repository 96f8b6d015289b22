/*
 * Reassigns a render texture to this object's UITexture from one of two inventories, chosen by the
 * id and flag given to Setup.
 */
using System;
using UnityEngine;

[Serializable]
public class RTReconnector : MonoBehaviour
{
    private int id;
    private bool forBody;
    private UITexture uitex;

    public RTReconnector()
    {
        // -1 marks an object that has not been set up; ReconnectRT only logs and returns until
        // Setup supplies another id.
        id = - 1;
    }

    public void Setup(int _id, bool _forBody)
    {
        id = _id;
        forBody = _forBody;
    }

    public void ReconnectRT()
    {
        if (id == -1)
        {
            Debug.Log("ReconnectRT -1 : " + transform.parent.gameObject.name + " " + id);
            return;
        }
        uitex = (UITexture) GetComponent(typeof(UITexture));
        if ((bool) uitex)
        {
            // When forBody is true, the texture comes from InventoryBody; when it is false, from
            // Inventory. Both use the same id.
            if (forBody)
                uitex.mainTexture = InventoryBody.Get().GetTex(id);
            else
                uitex.mainTexture = Inventory.Get().GetTex(id);
        }
    }
}
