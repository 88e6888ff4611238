using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Fyber;

public class ChooseScene : MonoBehaviour
{
	private GameObject Egypt;
	private GameObject EgyptLock;


	public bool isWelcome;

	// Use this for initialization
	void Start()
	{
		if (!isWelcome)
		{
			// GameObject.Find only returns active objects, so both buttons must be active in the
			// scene when this runs.
			Egypt = GameObject.Find("Btn_Egypt");
			EgyptLock = GameObject.Find("Btn_EgyptLock");
			// Exactly one of the two buttons is left active.
			if (Special.Current.IsEgyptUnlock())
			{
				Egypt.SetActive(true);
				EgyptLock.SetActive(false);
			}
			else
			{
				Egypt.SetActive(false);
				EgyptLock.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The board buttons: 0 enters the classic board, 1 the Egypt board (shown only once unlocked).
	/// </summary>
	public void OnClick(int index)
	{
		PlayRecord.CurrentMode = index == 0 ? MODE.CLASSIC : MODE.EGYPT;
		Application.LoadLevel(index == 0 ? "MainGame" : "EgyptGame");
	}
}
