/*
 * Lets a character controller shove non-kinematic rigidbodies tagged pushable on allowed layers by
 * applying a horizontal impulse along its movement direction.
 */
using UnityEngine;

[System.Serializable]
public class characterPush : MonoBehaviour
{
	public float pushPower = 0.5f;
	public LayerMask pushLayers = -1;
	
	private CharacterController controller;
	
	public virtual void Start()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if(hit.gameObject.tag == "pushable")
		{
			Rigidbody body = hit.collider.attachedRigidbody;
			
			if (body == null || body.isKinematic)
				return;
			
			int bodyLayerMask = 1 << body.gameObject.layer;
			
			if ((bodyLayerMask & pushLayers.value) == 0)
				return;
			
			// Hits while moving down more steeply than -0.3, such as landing on the body, push
			// nothing.
			if (hit.moveDirection.y < -0.3f) 
				return;
			
			Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
			
			body.AddForce (pushDir * pushPower, ForceMode.Impulse);
		}
	}
}
