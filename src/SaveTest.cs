/*
 * Runs five rounds of an Easy Save 2 check. Each round saves ints 0..999 under their own tags in
 * one file, then loads each one and logs any mismatch.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SaveTest : MonoBehaviour
{
	public SaveTest()
	{
	}

	public virtual void Start()
	{
		for (int i = 0; i < 5; i++)
		{
			try
			{
				for (int j = 0; j < 1000; j++)
				{
					ES2.Save<int>(j, RuntimeServices.op_Addition("d:/savetest.txt?tag=", j));
				}
				Debug.Log(RuntimeServices.op_Addition(i, "Saved"));
			}
			catch (Exception ex)
			{
				// Any save exception logs its message and ends the whole test, not just the
				// current round.
				Debug.LogWarning(ex.Message);
				return;
			}
			for (int k = 0; k < 1000; k++)
			{
				int num = ES2.Load<int>(RuntimeServices.op_Addition("d:/savetest.txt?tag=", k));
				if (num != k)
				{
					Debug.Log("wrong number on load");
				}
			}
			Debug.Log(RuntimeServices.op_Addition(i, "Loaded"));
		}
		Debug.Log("done");
	}

	public virtual void Main()
	{
	}
}
