using UnityEngine;
using System.Collections;

/// <summary>
/// Short money pop-ups in the garage: a label shown for two seconds. The coroutines are started
/// by the caller (StartCoroutine(PopUpSystem.Get().MoneyReceived(price))).
/// </summary>
[System.Serializable]
public class PopUpSystem : MonoBehaviour
{
	private static PopUpSystem m_Instance;

	public UILabel label;

	public static PopUpSystem Get()
	{
		if (m_Instance == null) m_Instance = (PopUpSystem)FindObjectOfType(typeof(PopUpSystem));
		return m_Instance;
	}

	public virtual void Awake()
	{
		label.gameObject.SetActive(false);
	}

	public virtual IEnumerator MoneyReceived(int money)
	{
		return Show("+" + money);
	}

	/// <summary>The fine for spilt oil (GameScript takes 100).</summary>
	public virtual IEnumerator OilClean()
	{
		return Show("-100");
	}

	public virtual IEnumerator OilRefillCost(int cost)
	{
		return Show("-" + cost);
	}

	private IEnumerator Show(string text)
	{
		label.text = text;
		label.gameObject.SetActive(true);
		yield return new WaitForSeconds(2f);
		if (label.text == text) label.gameObject.SetActive(false);
	}
}
