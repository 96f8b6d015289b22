/*
 * A puzzle of three values in 1..9 shown as bars. Plus or Minus on one value moves it one way and
 * the other two the opposite way, and values wrap around. Update redraws bar height, position and
 * colour each frame and shows the good text once all three match.
 */
using UnityEngine;

[System.Serializable]
public class ChipTuningGame : MonoBehaviour
{
	public GameObject[] boxes;
	public int[] numbers;
	public UILabel status;

	public virtual void Start()
	{
		// The upper bound of Random.Range with ints is exclusive, so this gives 1..9.
		numbers[0] = Random.Range(1,10);
        numbers[1] = Random.Range(1,10);
        numbers[2] = Random.Range(1,10);
		// Only the first two are forced to differ, which is enough to keep the start unsolved,
		// since solving needs all three equal.
		while(numbers[0] == numbers[1])
	        numbers[1] = Random.Range(1,10);
    }
	
	public virtual void Plus(int no)
	{
		if(no==0)
		{
			numbers[0]++;
			numbers[1]--;
			numbers[2]--;
		}
		if(no==1)
		{
			numbers[0]--;
			numbers[1]++;
			numbers[2]--;
		}
		if(no==2)
		{
			numbers[0]--;
			numbers[1]--;
			numbers[2]++;
		}
		CorrectNumbers();
	}
	
	/// <summary>
	/// Wraps one step past either end: 0 becomes 9 and 10 becomes 1.
	/// </summary>
	public virtual void CorrectNumbers()
	{
		for(int i=0; i<3; i++)
        {
            if(numbers[i] < 1)
                numbers[i] = 9;
            if(numbers[i] > 9)
                numbers[i] = 1;
        }
	}
	
	public virtual void Minus(int no)
	{
		if(no==0)
		{
			numbers[0]--;
			numbers[1]++;
			numbers[2]++;
		}
		if(no==1)
		{
			numbers[0]++;
			numbers[1]--;
			numbers[2]++;
		}
		if(no==2)
		{
			numbers[0]++;
			numbers[1]++;
			numbers[2]--;
		}
		CorrectNumbers();
	}
	
	public virtual void Update()
	{
		boxes[0].transform.localScale = new Vector3(142.5105f, (float)(numbers[0])*15, 142.5105f);
		boxes[1].transform.localScale = new Vector3(142.5105f, (float)(numbers[1])*15, 142.5105f);
		boxes[2].transform.localScale = new Vector3(142.5105f, (float)(numbers[2])*15, 142.5105f);
		
		float f;
		Vector3 tmp;
		tmp = boxes[0].transform.localPosition;
		// The offset is half the scaled height, e.g. value 4 gives height 60 and y -70.
		tmp.y = f = -100 + ((float)(numbers[0])*(15f/2));
		boxes[0].transform.localPosition = tmp;
		
		f = -100 + ((float)(numbers[1])*(15f/2));
		tmp = boxes[1].transform.localPosition;
		tmp.y = f;
		boxes[1].transform.localPosition = tmp;
		
		f = -100 + ((float)(numbers[2])*(15f/2));
		tmp = boxes[2].transform.localPosition;
		tmp.y = f;
		boxes[2].transform.localPosition = tmp;
		
		// Hue runs from about 13 degrees for 1 to 120 degrees for 9, shading bars from red-orange
		// toward green.
		boxes[0].renderer.material.color = new ColorHSV(((float)numbers[0]/9)*120, 1f, 0.75f).ToColor();
		boxes[1].renderer.material.color = new ColorHSV(((float)numbers[1]/9)*120, 1f, 0.75f).ToColor();
		boxes[2].renderer.material.color = new ColorHSV(((float)numbers[2]/9)*120, 1f, 0.75f).ToColor();
		
		if(numbers[0] == numbers[1] && numbers[1] == numbers[2])
			status.text = Localization.instance.Get("EEpromText_Good");
		else
			status.text = Localization.instance.Get("EEpromText_Bad");
	}
	
	public virtual void Save()
	{
	}
}
