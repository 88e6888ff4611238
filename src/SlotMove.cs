/*
 * Sweeps the slot object side to side between x = -XDistance and x = XDistance, keeping a separate
 * position and direction per mode in gameData. Start restores the saved position, Update steps and
 * bounces the object, and OnDestroy saves where it stopped. A later load of the same mode
 * therefore resumes from the saved position and direction.
 */
using UnityEngine;

public class SlotMove : MonoBehaviour
{
	public float XDistance = 20f;
	public float XSpeed = 10f;

	private void Start()
	{
		if (PlayRecord.CurrentMode == MODE.CLASSIC)
		{
			// A stored Vector3.zero counts as nothing saved yet, so the scene's own placement is
			// recorded instead of being overwritten.
			if (GameDataManager.gameData.SlotPosition == Vector3.zero)
			{
				GameDataManager.gameData.SlotPosition = this.transform.position;
			}
			else
			{
				this.transform.position = GameDataManager.gameData.SlotPosition;
			}
		}
		else
		{
			if (GameDataManager.gameData.ESlotPosition == Vector3.zero)
			{
				GameDataManager.gameData.ESlotPosition = this.transform.position;
			}
			else
			{
				this.transform.position = GameDataManager.gameData.ESlotPosition;
			}
		}
	}
	private void Update()
	{
		if (PlayRecord.CurrentMode == MODE.CLASSIC)
		{
			// The flag picks the sign of a local-x step of XSpeed units per second, while the
			// bounds below test world x.
			if (GameDataManager.gameData.IsSlotMoveLeft)
			{
				this.transform.Translate(new Vector3(XSpeed * Time.deltaTime, 0, 0));
			}
			else
			{
				this.transform.Translate(new Vector3(-XSpeed * Time.deltaTime, 0, 0));
			}
			// An overshoot is clamped back to the bound and the flag is switched: reaching
			// -XDistance clears it and reaching XDistance sets it, so x = 20.3 with XDistance 20
			// is set to 20.
			if (transform.position.x < -XDistance)
			{
				this.transform.position = new Vector3(-XDistance, this.transform.position.y, this.transform.position.z);
				if (GameDataManager.gameData.IsSlotMoveLeft)
				{
					GameDataManager.gameData.IsSlotMoveLeft = false;
				}
			}
			if (transform.position.x > XDistance)
			{
				this.transform.position = new Vector3(XDistance, this.transform.position.y, this.transform.position.z);
				if (!GameDataManager.gameData.IsSlotMoveLeft)
				{
					GameDataManager.gameData.IsSlotMoveLeft = true;
				}
			}
		}
		else
		{
			// Egypt mode repeats the same logic with its own flag and position, so the two modes'
			// sweeps stay independent.
			if (GameDataManager.gameData.IsESlotMoveLeft)
			{
				this.transform.Translate(new Vector3(XSpeed * Time.deltaTime, 0, 0));
			}
			else
			{
				this.transform.Translate(new Vector3(-XSpeed * Time.deltaTime, 0, 0));
			}
			if (transform.position.x < -XDistance)
			{
				this.transform.position = new Vector3(-XDistance, this.transform.position.y, this.transform.position.z);
				if (GameDataManager.gameData.IsESlotMoveLeft)
				{
					GameDataManager.gameData.IsESlotMoveLeft = false;
				}
			}
			if (transform.position.x > XDistance)
			{
				this.transform.position = new Vector3(XDistance, this.transform.position.y, this.transform.position.z);
				if (!GameDataManager.gameData.IsESlotMoveLeft)
				{
					GameDataManager.gameData.IsESlotMoveLeft = true;
				}
			}
		}
	}
	private void OnDestroy()
	{
		// The position saved here is what Start reads back on the next load in this mode.
		if (PlayRecord.CurrentMode == MODE.CLASSIC)
		{
			GameDataManager.gameData.SlotPosition = this.transform.position;
		}
		else
		{
			GameDataManager.gameData.ESlotPosition = this.transform.position;
		}
	}
}
