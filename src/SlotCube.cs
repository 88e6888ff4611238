/*
 * Counts coins of the current mode that enter this trigger as slot points, capped at 10;
 * SlotCountChange is raised even when the cap blocks the increment.
 */
using UnityEngine;

public class SlotCube : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (PlayRecord.CurrentMode == MODE.CLASSIC && GameHelper.Init.CloneEquals("Coin", other.name)
			|| PlayRecord.CurrentMode == MODE.EGYPT && GameHelper.Init.CloneEquals("EgyptCoin", other.name))
		{
			if (GameDataManager.gameData.GetSlotCount < 10)
			{
				GameDataManager.gameData.GetSlotCount++;
			}
			GameDataManager.gameData.SlotCountChange = true;
		}
	}
}
