/*
 * Sets up the coin board and the daily-quest panel when the scene starts. Start reads the UI
 * objects and writes the current task's description. It then builds a fresh coin layout on the
 * first visit to the current mode, or restores the saved coins. Each coin goes to AddCoins or
 * ResetCoin on components of this same GameObject through SendMessage. showDaily opens the panel
 * either as a first-visit welcome or as a returning-reward notice based on CheckCoin, and OnClick
 * closes it.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class InitCoins : MonoBehaviour
{

    GameObject dailyQuest;
    Text txt_target;
    GameObject bg_wellcome_first;
    GameObject bg_wellcome;
    Text txt_Reward2;
    GameObject ico_done1;


    // Use this for initialization
    void Start()
    {

        // All lookups run before DailyQuest is hidden, because GameObject.Find only returns active
        // objects.
        GameObject temp = GameObject.Find("txt_Target");
        txt_target = temp.GetComponent<Text>();
        temp = GameObject.Find("txt_Reward2");
        txt_Reward2 = temp.GetComponent<Text>();
        bg_wellcome_first = GameObject.Find("bg_wellcome_first");
        bg_wellcome = GameObject.Find("bg_wellcome");
        ico_done1 = GameObject.Find("ico_done1");

        dailyQuest = GameObject.Find("DailyQuest");
        dailyQuest.SetActive(false);
        String target = string.Empty;
        // A TaskType outside these six cases leaves the target text empty.
        switch (GameDataManager.gameData.TaskType)
        {
            case TaskType.coin20:
                target = "Get 20 coins";
                break;
            case TaskType.exp20:
                target = "Get 20 exp";
                break;
            case TaskType.wall:
                target = "Use the coin wall once";
                break;
            case TaskType.shock:
                target = "Use the shake once";
                break;
            case TaskType.prize:
                target = "Get a prize";
                break;
            case TaskType.slot:
                target = "Use the slot once";
                break;
        }
        txt_target.text = target;
        bool FirstOpenGame = false;
        // Only the classic branch clears its first-open flag here, and a mode other than these two
        // keeps FirstOpenGame false and so restores saved coins.
        switch (PlayRecord.CurrentMode)
        {
            case MODE.CLASSIC:
                FirstOpenGame = GameDataManager.gameData.FirstOpenNormal;
                GameDataManager.gameData.FirstOpenNormal = false;
                break;
            case MODE.EGYPT:
                FirstOpenGame = GameDataManager.gameData.FirstOpenEgypt;
                break;
        }
        if (FirstOpenGame)//首次进入 从无到有 
        {
            Vector3 tempV3 = new Vector3();
            // Builds 33 coins at y = 1: a 6 by 4 grid with x from -28 to 27 and z from -11 to -44
            // in steps of 11, then a row of 5 at z = 0 starting at x = -22.5, and a row of 4 at z
            // = 11 starting at x = -17, each row shifted by 5.5 from the one below.
            for (int i = 0; i < 6; i++)
            {
                for (int j = 1; j < 5; j++)
                {
                    tempV3 = new Vector3(-28 + i * 11, 1, 0 - j * 11);
                    this.SendMessage("AddCoins", tempV3);
                }
            }

            for (int i = 0; i < 5; i++)
            {
                tempV3 = new Vector3(-22.5f + i * 11, 1, 0);
                this.SendMessage("AddCoins", tempV3);
            }

            for (int i = 0; i < 4; i++)
            {
                tempV3 = new Vector3(-17f + i * 11, 1, 11);
                this.SendMessage("AddCoins", tempV3);
            }

            showDaily(0);

        }
        else//重新进入，金币从存储的归零
        {
            switch (PlayRecord.CurrentMode)
            {
                case MODE.CLASSIC:
                    foreach (Stuff stuff in GameDataManager.gameData.NormalGame)
                    {
                        this.SendMessage("ResetCoin", stuff);
                    }
                    break;
                case MODE.EGYPT:
                    foreach (Stuff stuff in GameDataManager.gameData.EgyptGame)
                    {
                        this.SendMessage("ResetCoin", stuff);
                    }
                    break;
            }
            // The awake flag is consumed here, so the returning-reward check runs at most once
            // each time the flag is set.
            if (GameDataManager.gameData.awake)
            {
                GameDataManager.gameData.awake = false;
                showDaily(1);
            }



        }


    }
    private void showDaily(int kind)
    {
        // Kind 0 is the first-visit welcome and hides the reward text, while any other kind asks
        // CheckCoin and shows the panel only when the returned flag is positive.
        if (kind == 0)
        {
            dailyQuest.SetActive(true);
            bg_wellcome_first.SetActive(true);
            bg_wellcome.SetActive(false);
            txt_Reward2.gameObject.SetActive(false);

        }
        else
        {
            int flag = 0;
            int moneynum = 0;
            int limit = 0;
            // The panel opens only when flag is above zero. moneynum and limit fill the reward text.
            GameDataManager.Init.CheckCoin(out flag, out moneynum, out limit);

            if (flag > 0)
            {
                dailyQuest.SetActive(true);
                bg_wellcome_first.SetActive(false);
                bg_wellcome.SetActive(true);
                // Uses Unity rich-text color tags, so the Text component needs rich text enabled
                // for the numbers to appear yellow.
                txt_Reward2.text = " <color=yellow>" + moneynum + "</color> Coins,<color=yellow>" + limit + "</color> Limited";
                txt_Reward2.gameObject.SetActive(true);

            }
        }
        // The done icon is updated on every call, even when the reward panel stays hidden.
        if (PlayRecord.Current.getTodayMossion())
        {
            ico_done1.SetActive(true);

        }
        else
        {
            ico_done1.SetActive(false);
        }
    }

    /// <summary>
    /// Only index 0 is handled, and it closes the panel, while other indexes do nothing.
    /// </summary>
    public void OnClick(int i)
    {
        switch (i)
        {
            case 0:
                dailyQuest.SetActive(false);
                break;

        }
    }


}
