/*
 * Handles each pickup that enters this object's trigger. It tests the other collider's name for
 * keywords and plays a sound when sound is on. It then adds coins, experience, gift count, task
 * progress and collection counts to the shared GameDataManager and PlayRecord state. After the
 * branch, common steps credit the coins, check achievements, add the experience, run the exp task,
 * mark the collection in PlayRecord and may raise the level by one. Start must run before any
 * trigger, because it caches the camera and audio source that OnTriggerEnter uses. The pickup is
 * destroyed only if the current mode's coin list still holds it.
 */
using UnityEngine;
using System;

/// <summary>
/// 撞击金币逻辑脚本
/// </summary>
public class CollectCoin : MonoBehaviour
{
    AudioSource m_audioSource;              //撞击声音
	public AudioClip coinac;			    //撞击到普通金币时发出的声音
	public AudioClip itemac;				//撞击到exp等特殊物品时发出的声音
	public AudioClip favac;					//得到精致物品时发出的声音
	public AudioClip bigcoinac;             //撞击到吸引器的声音
    /// <summary>
    /// Found by name in Start. It is used for WorldToScreenPoint and as the SendMessage target for
    /// CollectGiftBox and SpecialCoin.
    /// </summary>
    GameObject main;

	// Use this for initialization
	void Start ()
	{
		main = GameObject.Find ("Main Camera");			//主相机
		// Uses the legacy audio shortcut, so this object needs an AudioSource component for the
		// PlayOneShot calls.
		m_audioSource = this.audio;						//获取发出声音的物体
	}

	/// <summary>
	/// The name tests run in this order and only the first match executes, so a name holding
	/// several keywords is handled by the earliest branch. coins and expPlus collect this pickup's
	/// totals, which are applied once after the branch.
	/// </summary>
	void OnTriggerEnter (Collider other)		//其他碰撞体与该碰撞体碰撞后,获取金币后将碰撞体信息保存进游戏数据
	{
        int coins = 0;
        int expPlus = 0;

		// Computed before the branch so it can be passed with each CollectGiftBox message.
		Vector3 screenPoint = main.GetComponent<Camera>().WorldToScreenPoint (other.transform.position);	
        if (other.name.Contains("Silver"))   //吸引星
        {
            if (GameDataManager.gameData.isSound)
            {
                m_audioSource.PlayOneShot(bigcoinac);
            }
                coins += 3;
                expPlus += 2 * BuffManager.Current.GetExpMultiplier();
                expPlus += Special.Current.AdditionalExp;
                
                main.SendMessage("CollectGiftBox", screenPoint);
                // The gift count rises by one and is clamped to 5. The Exp and Item branches
                // repeat this pair of lines.
                GameDataManager.gameData.PlayerGift += 1;
                GameDataManager.gameData.PlayerGift = Mathf.Min(GameDataManager.gameData.PlayerGift, 5);
                
        }
        else if (other.name.Contains("Big") ) //大金币
        {
            if (GameDataManager.gameData.isSound)
            {
                m_audioSource.PlayOneShot(bigcoinac);
            }
            // Unity's integer Range excludes the max, so this gives 5 to 9 coins.
            coins += UnityEngine.Random.Range(5, 10);
            expPlus += 2;
            expPlus += Special.Current.AdditionalExp;
        }

        else if (other.name.Contains("Coin"))          //普通金币                   
		{
            if (GameDataManager.gameData.isSound)
            {
                m_audioSource.PlayOneShot(coinac);
            }
			coins += 1;
			expPlus += 1;

            // Each ordinary coin lowers the coin task counter by one while today's mission is not
            // done. From the default of 20, the task completes on the twentieth coin, once the
            // counter reaches zero or below.
            if (GameDataManager.gameData.TaskType == TaskType.coin20 && !PlayRecord.Current.getTodayMossion() )
            {
                GameDataManager.gameData.coinTaskCounter -= 1;
                if (GameDataManager.gameData.coinTaskCounter <= 0)
                {
                    PlayRecord.Current.CompleteTask();
                }
            }
		}
        else if (other.name.Contains("Jigsaw"))
		{
            // For example, "Jigsaw3(Clone)" becomes "Jigsaw3", its last character 3 gives index 2,
            // and counter "Jig2" is incremented. The last character must be a digit or int.Parse
            // throws.
            string jigName = other.name.Replace("(Clone)", string.Empty);
            int jigCountKey = int.Parse(jigName.Substring(jigName.Length-1,1))-1;
			PlayRecord.Current.JigCount [ "Jig" + jigCountKey ]++;		//将拼图种类保存进游戏数据(静态)的对应的计数器数据
			expPlus += 4;
            expPlus += Special.Current.AdditionalExp;                               //碰撞到拼图后增加经验


            if (PlayRecord.CurrentMode == MODE.CLASSIC)
            {
                
                // Only classic mode records the jigsaw time and checks the Egypt unlock.
                GameDataManager.gameData.LastJigsaw = DateTime.Now;
                if (Special.Current.IsEgyptUnlock())
			    {
				    GameDataManager.gameData.IsEgyptUnlock = true;
			    }

            }
		}
        else if (other.name.Contains("Exp")) //Exp:经验
		{
			// A name containing "100" also contains "10", so the 10 test leaves it to the 100 one.
			if (other.name.Contains ("10") && !other.name.Contains ("100")) {
				expPlus += 10;
			}
			// Amounts are matched as substrings, so a new value must not contain another listed
			// value.
			if (other.name.Contains ("15")) {
				expPlus += 15;
			}
			if (other.name.Contains ("30")) {
				expPlus += 30;
			}
			if (other.name.Contains ("50")) {
				expPlus += 50;
			}
            if (other.name.Contains("70"))
            {
                expPlus += 70;
            }
            if (other.name.Contains("100"))
            {
                expPlus += 100;
            }
            if (GameDataManager.gameData.isSound)
            {
                m_audioSource.PlayOneShot(itemac);
            }

            expPlus += Special.Current.AdditionalExp;                               //碰撞到道具后增加经验
            main.SendMessage("CollectGiftBox", screenPoint);

            GameDataManager.gameData.PlayerGift += 1;
            GameDataManager.gameData.PlayerGift = Mathf.Min(GameDataManager.gameData.PlayerGift, 5);
		}

        else if (other.name.Contains("Item"))          //特殊道具                   
        {
            
            main.SendMessage("CollectGiftBox", screenPoint);
            GameDataManager.gameData.PlayerGift += 1;
            GameDataManager.gameData.PlayerGift = Mathf.Min(GameDataManager.gameData.PlayerGift, 5);

            expPlus += 2 * BuffManager.Current.GetExpMultiplier();
            // SpecialCoin receives the full object name, including any (Clone) suffix.
            main.SendMessage("SpecialCoin", other.name);
            // Here AdditionalExp goes straight into PlayerExp instead of expPlus, so taskExpCheck
            // does not count it.
            GameDataManager.gameData.PlayerExp += Special.Current.AdditionalExp;   //碰撞到特殊物品后增加经验
        }

        else                  //Favorites:精致物品
		{
            if (GameDataManager.gameData.isSound)
            {
                m_audioSource.PlayOneShot(favac);
            }
            // 对精致物品计数                      
            string favName = other.name.Replace("(Clone)", string.Empty);
            if (PlayRecord.CurrentMode == MODE.CLASSIC)
            {
                // Classic and Egypt keep separate collection counts, prize flags and tips.
                PlayRecord.Current.MainGameFav[favName] ++;
                PlayRecord.PrizeUp = true;

                // The tip is the name without its last character, e.g. "Apple3" gives "Apple",
                // which assumes a one-digit suffix.
                GameDataManager.gameData.CurrentTips = favName.Substring(0, favName.Length - 1);
            }
            else
            {
                PlayRecord.Current.EgyptFav[favName] ++;
                PlayRecord.EPrizeUp = true;
                GameDataManager.gameData.CurrentETips = favName.Substring(0, favName.Length - 1);
            }
            // For example, a multiplier of 2 and AdditionalExp of 1 add 3 × 2 + 1 = 7.
            expPlus += 3 * BuffManager.Current.GetExpMultiplier() + Special.Current.AdditionalExp;//碰撞到精致物品后增加经验

            if (GameDataManager.gameData.TaskType == TaskType.prize && !PlayRecord.Current.getTodayMossion())
            {
                PlayRecord.Current.CompleteTask();
            }
            //获取精致物品后,查看是否达成相关成就
            GameDataManager.Init.CheckAchieve(11, 1);
            GameDataManager.Init.CheckAchieve(12);
		}

        //获取普通金币后,查看是否获够普通金币成就的条件
		GameDataManager.Init.ChangeCoin (coins);
		// ChangeCoin above and this coin achievement check run for every pickup, even when coins
		// is 0.
		GameDataManager.Init.CheckAchieve (3, false, coins);

        //游戏中使用该球收集到吸引器或exp球后,查看是否达成特殊球统计成就的条件
        if (other.name.Contains("Exp") || other.name.Contains("Item") || other.name.Contains("Silver") || other.name.Contains("Big"))
        {
            // Tested by name again, independently of which branch ran.
            GameDataManager.Init.CheckAchieve(9, 1);
        }


        // Experience is applied before taskExpCheck and the level test, so both see this pickup's
        // gain.
        GameDataManager.gameData.PlayerExp += expPlus;      //碰撞到物品后增加经验
        taskExpCheck(expPlus);

        PlayRecord.CollectCoin++;
        PlayRecord.CollectCheck = true;
        PlayRecord.CollectTimer = 0;


        // Checked once per pickup, so a single large gain raises the level by at most one here.
        if (GameDataManager.gameData.PlayerExp >= PlayRecord.NextLevelUpExperience)
		{
			//玩家升级相关
			LevelUp ();
		}
		if (PlayRecord.CurrentMode == MODE.CLASSIC) {
			// Remove returns false when the object is not listed, so only tracked pickups are
			// destroyed. In any other mode nothing is removed or destroyed.
			if (RefreshCoin.CoinList.Remove(other.gameObject))	
			{
				Destroy(other.gameObject);
			}
		} else if (PlayRecord.CurrentMode == MODE.EGYPT)
		{
			if (EgyptMain.EgyptCoinList.Remove(other.gameObject)) {
				Destroy(other.gameObject);
			}
		}
	}


    private void taskExpCheck(int exp)
    {
        // The counter falls by the gained amount, e.g. 20 minus an exp of 4 leaves 16. The task
        // completes at zero or below, and only while today's mission is not done.
        if (GameDataManager.gameData.TaskType == TaskType.exp20 && !PlayRecord.Current.getTodayMossion())
        {
            GameDataManager.gameData.expTaskCounter -= exp;
            if (GameDataManager.gameData.expTaskCounter <= 0)
            {
                PlayRecord.Current.CompleteTask();
            }
        }
    }
	
	#region 功能函数
	void LevelUp()		//玩家升级函数
	{
		// Raises the level by one and sets PlayRecord.LevelUp. NextLevelUpExperience is not
		// changed here.
		GameDataManager.gameData.PlayerLevel++;
        PlayRecord.LevelUp = true;
	}
	#endregion
}
