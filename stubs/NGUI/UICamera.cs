// Stand-in for the NGUI interface kit (UICamera): the interface camera's mouse switch (clicks come from the host's driver).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public bool useMouse = true;
}
