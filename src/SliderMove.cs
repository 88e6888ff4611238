/*
 * Pushes the object back and forth along its local z at 20 units per second, reversing when world
 * z falls to OutLength or reaches 76, and reports each completed return through CheckAchieve(3,
 * true).
 */
using UnityEngine;

public class SliderMove : MonoBehaviour
{
	private bool Out;
	private bool Back;
	public bool LongPush;
	private bool LongBack;
	private int OutLength = 43;

	private void Start()
	{
		Out = true;
	}

	private void Update()
	{
		if (Out)
		{
			transform.Translate(new Vector3(0, 0, 20 * Time.deltaTime));
		}
		if (Back)
		{
			transform.Translate(new Vector3(0, 0, -20 * Time.deltaTime));
		}

		if (Out)
		{
			if (transform.position.z <= OutLength)
			{
				Out = false;
				Back = true;
				if (LongBack)
				{
					OutLength = 43;
					LongBack = false;
				}
			}
		}
		if (Back)
		{
			if (transform.position.z >= 76)
			{
				Out = true;
				Back = false;
				// LongPush, set from outside, makes the next outward stroke run to z 23 instead of
				// 43; LongBack then restores 43 when that stroke ends.
				if (LongPush)
				{
					OutLength = 23;
					LongBack = true;
					LongPush = false;
				}
				GameDataManager.Init.CheckAchieve(3, true);
			}
		}
	}
}
