/*
 * Shows the sound and shake options as pairs of on and off buttons, kept in step with the saved
 * settings. Start places the button that matches each setting in its slot and parks the other far
 * away at (1000, 1000) instead of deactivating it. OnClick flips a setting, swaps its pair the
 * same way and saves.
 */
using UnityEngine;

public class MainOption : MonoBehaviour 
{
     GameObject Current;
     GameObject Sound;
     GameObject Soundoff;
     GameObject Shack;
     GameObject Shackoff;
	// Use this for initialization
	void Start ()
    {
        // Both buttons of a pair share one slot, at y = 101 for sound and y = -75 for shake.
        Current = GameObject.Find("Option");
        Sound = GameObject.Find("Btn_Sound");
        Soundoff = GameObject.Find("Btn_SoundOff");
        Shack = GameObject.Find("Btn_Shack");
        Shackoff = GameObject.Find("Btn_ShackOff");
        if (GameDataManager.gameData.isSound)
        {
            Sound.transform.localPosition = new Vector3(0, 101, 0);
            Soundoff.transform.localPosition = new Vector3(1000, 1000, 0);
        }
        else
        {
            Soundoff.transform.localPosition = new Vector3(0, 101, 0);
            Sound.transform.localPosition = new Vector3(1000, 1000, 0);
        }
        if (GameDataManager.gameData.isShack)
        {
            Shack.transform.localPosition = new Vector3(0, -75, 0);
            Shackoff.transform.localPosition = new Vector3(1000, 1000, 0);
        }
        else
        {
            Shackoff.transform.localPosition = new Vector3(0, -75, 0);
            Shack.transform.localPosition = new Vector3(1000, 1000, 0);
        }
	}

    /// <summary>
    /// Index codes are 0 for sound off, 1 for shake off, 2 to close the panel, 3 for sound on and 4
    /// for shake on.
    /// </summary>
    public void OnClick(int index)
    {
        switch (index)
        {
            case 0:
                GameDataManager.gameData.isSound = false;
                Soundoff.transform.localPosition = new Vector3(0, 101, 0);
                Sound.transform.localPosition = new Vector3(1000, 1000, 0);
                break;
            case 1:
                GameDataManager.gameData.isShack = false;
                Shackoff.transform.localPosition = new Vector3(0, -75, 0);
                Shack.transform.localPosition = new Vector3(1000, 1000, 0);
                break;

            case 2:
                Current.SetActive(false);
                break;
            case 3:
                GameDataManager.gameData.isSound = true;
                
                Sound.transform.localPosition = new Vector3(0, 101, 0);
                Soundoff.transform.localPosition = new Vector3(1000, 1000, 0);
                break;
            case 4:
                // Vibrates once as feedback when shake is turned on.
                Handheld.Vibrate();
                GameDataManager.gameData.isShack = true;
                Shack.transform.localPosition = new Vector3(0, -75, 0);
                Shackoff.transform.localPosition = new Vector3(1000, 1000, 0);
                break;
        }
        // Runs after every index, including closing the panel and indexes with no case.
        GameDataManager.Init.Save(false);
    }
}
