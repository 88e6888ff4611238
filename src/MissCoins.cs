/*
 * A trigger volume that catches objects leaving play. It plays the miss sound for objects whose
 * names contain a listed item name, then removes the object from the current mode's coin list and
 * destroys it only if the list held it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissCoins : MonoBehaviour {
	public AudioClip missFav;
	private AudioSource m_audioSource;
	private string[] fav_name = new string[]{"Apple","Chest","Clock","Crown","Diamond",
		"Gift","HourGlass","Key","Spring","Item", "Jigsaw"};

	void Start () {
		m_audioSource = audio;
	}

	/// <summary>
	/// The loop breaks on the first matching name, so the sound plays at most once per object.
	/// </summary>
	void OnTriggerEnter(Collider other){
		for (int i = 0; i < Config.Fav_Name.Length; i++) {
			if (other.name.Contains(fav_name[i])){
				if(GameDataManager.gameData.isSound){
					m_audioSource.PlayOneShot(missFav);
				}
				break;
			}
		}
		if (PlayRecord.CurrentMode == MODE.CLASSIC) {
			// Objects not tracked in the list are left in place.
			if (RefreshCoin.CoinList.Remove (other.gameObject))
					Destroy (other.gameObject);
				
		} else if(PlayRecord.CurrentMode == MODE.EGYPT)
		{
			if (EgyptMain.EgyptCoinList.Remove (other.gameObject))
				Destroy (other.gameObject);
		}

	}
}
