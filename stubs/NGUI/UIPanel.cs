// Stand-in for the NGUI interface kit (UIPanel): the alpha of the widgets below it.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}
