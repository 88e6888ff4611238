/*
 * Runs the pause panel. Start finds the panel and both sound buttons by name, syncs the buttons
 * with gameData.isSound, then hides the panel. OnClick routes button indices to resume, save and
 * return to the menu, quests, and sound off or on.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{


    GameObject Currnet;
    GameObject btn_sound, btn_soundoff;
    void Start()
    {

        // GameObject.Find only sees active objects, so these lookups must run before the panel is
        // hidden below.
        Currnet = GameObject.Find("Pause");

        btn_sound = GameObject.Find("btn_sound");
        btn_soundoff = GameObject.Find("btn_soundoff");

        CheckSound();

        Currnet.SetActive(false);
    }

    public void OnClick(int i)
    {
        switch (i)
        {
            case 0://继续
                SendMessage("ContinueTime", null);
                Currnet.SetActive(false);
                BuffManager.Current.runEnable = true;

                break;

            case 1://返回
                GameDataManager.Init.Save(false);
                Application.LoadLevel("MainMenu");
                // timeScale is global and survives the scene change, so it is reset to 1 for the
                // menu.
                Time.timeScale = 1;
                break;

            case 2://任务
                SendMessage("OepnQuest", null);
                break;
            case 3:
                GameDataManager.gameData.isSound = false;

                CheckSound();
                break;
            case 4:
                GameDataManager.gameData.isSound = true;

                CheckSound();
                break;
            default:
                break;
            
        }

    }

    /// <summary>
    /// Shows exactly one of the two sound buttons, matching gameData.isSound.
    /// </summary>
    void CheckSound()
    {
        if (GameDataManager.gameData.isSound)
        {
            btn_sound.SetActive(true);
            btn_soundoff.SetActive(false);
        }
        else
        {

            btn_sound.SetActive(false);
            btn_soundoff.SetActive(true);
        }
    }
}
