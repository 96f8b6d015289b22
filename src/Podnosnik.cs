using UnityEngine;

/// <summary>
/// The car lifter, on the transform of a garage place (places 0 and 1). Position 0 is down, 1 is
/// up. Up() and Down() send it there over time; the lifter (this transform, with its model) moves
/// by riseHeight, and the car connected by CarLoader.PlaceAtPosition rides with it. A car can only
/// be put on it when it is all the way down. It refuses to go down while the oil bin is under a
/// lifter (DetectObjectUnderLifter).
/// </summary>
[System.Serializable]
public class Podnosnik : MonoBehaviour
{
	private float riseHeight = 1.5f;
	private float speed = 0.5f;

	private int pos;
	private float rise;
	private float downY;
	private CarLoader car;
	private float carOffsetY;

	public virtual void Awake()
	{
		downY = transform.position.y;
	}

	public virtual bool isUp()
	{
		return pos == 1 && rise >= riseHeight;
	}

	public virtual bool CanAcceptCar()
	{
		return pos == 0 && rise <= 0;
	}

	public virtual void ConnectCar(CarLoader carLoader)
	{
		car = carLoader;
		carOffsetY = car.GetRootPosition().y - transform.position.y;
	}

	public virtual void DisconnectCar()
	{
		car = null;
	}

	public virtual int GetPosForSave()
	{
		return pos;
	}

	/// <summary>Puts the lifter at a saved position at once.</summary>
	public virtual void InstantSet(int p)
	{
		pos = p;
		rise = pos * riseHeight;
		Apply();
	}

	public virtual void Up()
	{
		pos = 1;
	}

	public virtual void Down()
	{
		if (!DetectObjectUnderLifter.isInside) pos = 0;
	}

	public virtual void Update()
	{
		float target = pos * riseHeight;
		if (rise == target) return;
		rise = HelpClass.FloatGoTo(rise, target, speed);
		Apply();
	}

	private void Apply()
	{
		Vector3 p = transform.position;
		p.y = downY + rise;
		transform.position = p;
		if (car != null && car.GetRoot())
		{
			Vector3 c = car.GetRootPosition();
			c.y = p.y + carOffsetY;
			car.GetRootTranform().position = c;
		}
	}
}
