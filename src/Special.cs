/*
 * Derives gameplay bonuses from collected favourite items, draws random rewards, and runs four
 * reload-star timers. A shared lazily created instance reads each item count through GetFavoTotal,
 * which scans PlayRecord's per-mode collection for keys containing a name and takes their lowest
 * value. Most bonus properties choose the item by PlayRecord.CurrentMode, then clamp the count or
 * map it to a fixed bonus. Update counts active star slots down and turns finished ones into
 * coins. ResetLoad starts the next idle slot using ReloadingTime.
 */
using System.Collections.Generic;
using UnityEngine;

public class Special {
    private static Special _current;

    public Special() {
    }

    /// <summary>
    /// Created on first read if nothing is set; the setter can replace it or set it to null, and
    /// the next read then builds a fresh instance.
    /// </summary>
    public static Special Current {
        get {
            if (_current == null) {
                _current = new Special();
            }
            return _current;
        }
        set { _current = value; }
    }

    /// <summary>
    /// True only when GetJigsaw finds no jigsaw whose record count is zero.
    /// </summary>
    public bool IsEgyptUnlock() {
        if (GetJigsaw() == -1) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Gathers the indices of jigsaws whose count in PlayRecord is zero and picks one at random. It
    /// returns the jigsaw id from Config, not the index, or -1 when none qualify.
    /// </summary>
    public int GetJigsaw() {
        List<int> canUnLock = new List<int>();
        for (int i = 0; i < Config.JigsawList.Count; i++) {
            if (PlayRecord.Current.JigCount["Jig" + Config.JigsawList[i]] == 0) {
                canUnLock.Add(i);
            }
        }

        if (canUnLock.Count > 0) {
            return Config.JigsawList[canUnLock[Random.Range(0, canUnLock.Count)]];
        }

        return -1;
    }

    /// <summary>
    /// 超时秒数
    /// </summary>
    public int WallOvertime {
        // Classic clamps HourGlass to 5 and Egypt clamps EHourGlass to 8. Any other mode gives 0.
        get {
            int _second = 0;
            switch (PlayRecord.CurrentMode) {
                case MODE.CLASSIC:
                    _second = GetFavoTotal("HourGlass", 0) > 5 ? 5 : GetFavoTotal("HourGlass");
                    break;
                case MODE.EGYPT:
                    _second = GetFavoTotal("EHourGlass",1) > 8? 8 : GetFavoTotal("EHourGlass",1);
                    break;
                default:
                    break;
            }

            return _second;
        }
    }

    /// <summary>
    /// 减少冷却时间
    /// </summary>
    public float ReloadingTime {
        // Egypt reduction is 5*n/30: one EClock gives about 0.1667, so 2.5 becomes about 2.333.
        // Two or more give 2.2. Classic gives about 2.267 once any Clock is owned.
        get {
            float _second = 0;
            switch (PlayRecord.CurrentMode) {
                case MODE.CLASSIC:
                    _second = GetFavoTotal("Clock", 0) >= 1 ? 0.23333333f : 0;
                    break;
                case MODE.EGYPT:
                    _second = GetFavoTotal("EClock",1) >= 2 ? 0.3f : 5*GetFavoTotal("EClock",1)/30f;
                    break;
                default:
                    break; 
            }

            _second = 2.5f - _second;
            return _second;
        }
    }

    /// <summary>
    /// 额外经验
    /// </summary>
    public int AdditionalExp {
        // Classic gives 1 once any Crown is owned. Egypt gives the ECrown count capped at 2.
        get {
            int _second = 0;
            switch (PlayRecord.CurrentMode) {
                case MODE.CLASSIC:
                    _second = GetFavoTotal("Crown", 0) >= 1 ? 1 : 0;
                    break;
                case MODE.EGYPT:
                    _second = GetFavoTotal("ECrown",1) >= 2 ? 2 : GetFavoTotal("ECrown",1);
                    break;
                default:
                    break;
            }

            return _second;
        }
    }

    /// <summary>
    /// Flat 3 once the mode's apple item is owned, else 0.
    /// </summary>
    public float Magnitude {
        get {
            float _growth = 0;
            switch (PlayRecord.CurrentMode) {
                case MODE.CLASSIC:
                    _growth = GetFavoTotal("Apple", 0) >= 1 ? 3.0f : 0;
                    break;
                case MODE.EGYPT:
                    _growth = GetFavoTotal("EApple",1) >= 1 ? 3f : 0;
                    break;
                default:
                    break;
            }

            return _growth;
        }
    }

    /// <summary>
    /// The Key part applies in every mode: 1 gives 0.03, 2 gives 0.05, 3 or more gives 0.07. Egypt
    /// adds 0.01 per EKey, capped at 0.03, so the maximum is 0.10.
    /// </summary>
    public float CoinGarbageProbability {
        get {
            float _prob;
            int value = GetFavoTotal("Key", 0);
            if (value == 0) {
                _prob = 0;
            }
            else {
                _prob = value > 3 ? 0.07f : 0.01f + value * 0.02f;
            }

            if (PlayRecord.CurrentMode == MODE.EGYPT) {
                value = GetFavoTotal("EKey", PlayRecord.CurrentMode);
                if (value == 0) {
                    _prob = _prob;
                }
                else {
                    _prob += value > 3 ? 0.03f : value * 0.01f;
                }
            }


            return _prob;
        }
    }

    /// <summary>
    /// Spring 1 gives 0.10, rising to 0.16 at 4 and beyond. In Egypt, ESpring adds 0.10, 0.15 or
    /// 0.20, so the total can reach 0.36.
    /// </summary>
    public float FaveGarbageProbability {
        get {
            float _prob;
            // Spring is always read from the mode 0 collection, so this part applies in every mode.
            int value = GetFavoTotal("Spring", 0);
            if (value == 0) {
                _prob = 0;
            }
            else {
                _prob = value > 4 ? 0.16f : 0.08f + value * 0.02f;
            }


            if (PlayRecord.CurrentMode == MODE.EGYPT) {
                // Uses the current mode, which is Egypt inside this branch, so ESpring is read
                // from the Egypt collection.
                value = GetFavoTotal("ESpring");
                if (value == 0) {
                    _prob = _prob;
                }
                else {
                    _prob += value > 3 ? 0.2f : 0.05f + value * 0.05f;
                }
            }

            return _prob;
        }
    }

    /// <summary>
    /// Adds a capped item count to Config.CoinRainCount: Diamond up to 2 in classic, EDiamond up to
    /// 3 in Egypt.
    /// </summary>
    public int CoinRain {
        get {
            int _count = 0;
            switch (PlayRecord.CurrentMode) {
                case MODE.CLASSIC:
                    _count = GetFavoTotal("Diamond",0) >= 2 ? 2 : GetFavoTotal("Diamond",0);
                    break;
                case MODE.EGYPT:
                    _count = GetFavoTotal("EDiamond",1) >= 3 ? 3 : GetFavoTotal("EDiamond",1);
                    break;
                default:
                    break;
            }

            return Config.CoinRainCount + _count;
        }
    }

    public int RemainingUpperLimit {
        get {
            // Combines both collections whatever the current mode. Example: Chest 7 and EChest 1
            // give (6+1)*5 = 35 above Config.UpLimitCoin.
            int value =( GetFavoTotal("Chest", 0) > 6 ? 6 : GetFavoTotal("Chest", 0)) + (GetFavoTotal("EChest",1)>2?2:GetFavoTotal("EChest",1));
            value *= 5;
            value += Config.UpLimitCoin;
            return value;
        }
    }

    public float PayrollIntervals {
        get {
            int value = 0;
            // Both modes count: Gift capped at 3 and EGift capped at 2, so the interval shrinks by
            // at most 5.
            value = (GetFavoTotal("Gift", 0) >= 3 ? 3 : GetFavoTotal("Gift", 0)) + (GetFavoTotal("EGift",1)>=2?2:GetFavoTotal("EGift",1));
            value = Config.OfflinePdtCoinTime - value;
            return value;
        }
    }

    public int GetFavoTotal(string Name) {
        return GetFavoTotal(Name, PlayRecord.CurrentMode);
    }

    /// <summary>
    /// Returns the smallest value among entries whose key contains Name as a substring, so every
    /// matching entry must be owned for a nonzero result. 10000 marks no match and becomes 0, as
    /// does an unknown mode.
    /// </summary>
    public int GetFavoTotal(string Name, int mode) {
        int value = 10000;
        switch (mode) {
            case 0:
                foreach (KeyValuePair<string, int> keyValuePair in PlayRecord.Current.MainGameFav) {
                    if (keyValuePair.Key.Contains(Name) && keyValuePair.Value < value) {
                        value = keyValuePair.Value;
                    }
                }

                break;
            case 1:
                foreach (KeyValuePair<string, int> keyValuePair in PlayRecord.Current.EgyptFav) {
                    if (keyValuePair.Key.Contains(Name) && keyValuePair.Value < value) {
                        value = keyValuePair.Value;
                    }
                }

                break;
            default:
                break;
        }


        return value == 10000 ? 0 : value;
    }

    /// <summary>
    /// Sums the per-item minimum for the nine items of mode 0 or of mode 1. Any other mode gives 0.
    /// </summary>
    public int GetFavoTotal(int mode) {
        int _favo = 0;
        string _name = string.Empty;
        if (mode == 0) {
            _name = "Apple";
            _favo += GetFavoTotal(_name, mode);
            _name = "Chest";
            _favo += GetFavoTotal(_name, mode);
            _name = "Clock";
            _favo += GetFavoTotal(_name, mode);
            _name = "Crown";
            _favo += GetFavoTotal(_name, mode);
            _name = "Diamond";
            _favo += GetFavoTotal(_name, mode);
            _name = "Gift";
            _favo += GetFavoTotal(_name, mode);
            _name = "HourGlass";
            _favo += GetFavoTotal(_name, mode);
            _name = "Key";
            _favo += GetFavoTotal(_name, mode);
            _name = "Spring";
            _favo += GetFavoTotal(_name, mode);
        }
        else if (mode == 1) {
            _name = "EApple";
            _favo += GetFavoTotal(_name, mode);
            _name = "EChest";
            _favo += GetFavoTotal(_name, mode);
            _name = "EClock";
            _favo += GetFavoTotal(_name, mode);
            _name = "ECrown";
            _favo += GetFavoTotal(_name, mode);
            _name = "EDiamond";
            _favo += GetFavoTotal(_name, mode);
            _name = "EGift";
            _favo += GetFavoTotal(_name, mode);
            _name = "EHourGlass";
            _favo += GetFavoTotal(_name, mode);
            _name = "EKey";
            _favo += GetFavoTotal(_name, mode);
            _name = "ESpring";
            _favo += GetFavoTotal(_name, mode);
        }

        return _favo;
    }

    public string LuckyDrawFavo() {
        var candidate = Config.CandidateFavo;
        // Gives an integer from 0 to 359, matched against each candidate's inclusive Min..Max
        // range.
        int value = Random.Range(0, 36000) % 360;
        // Falls back to the first candidate when no range contains the value, so the array needs
        // at least one entry.
        string _rValue = candidate[0].Value;
        for (int i = 0; i < candidate.Length; i++) {
            if (candidate[i].Min <= value && candidate[i].Max >= value) {
                _rValue = candidate[i].Value;
                break;
            }
        }


        return _rValue;
    }

    public string LuckyDrawProp(int Level) {
        CandidatePair[] candidate;
        // Level tiers: below 11, 11–15, 16–19, and 20 and above.
        if (Level < 11) {
            candidate = Config.CandidateLevel11;
        }
        else if (Level < 16) {
            candidate = Config.CandidateLevel16;
        }else if (Level < 20) {
            candidate = Config.CandidateLevel20;
        }
        else {
            candidate = Config.CandidateLevel100;
        }

        // Gives 0 to 149, matched the same way as in LuckyDrawFavo.
        int value = Random.Range(0, 15000) % 150;

        string _rValue = candidate[0].Value;
        for (int i = 0; i < candidate.Length; i++) {
            if (candidate[i].Min <= value && candidate[i].Max >= value) {
                _rValue = candidate[i].Value;
                break;
            }
        }

        return _rValue;
    }

    public void Update(float time) {
        // Each of the four slots is in one of three states. Values in (0, 10] are counting down. A
        // value at or below 0 has just finished. Larger values, such as 99, are idle and left
        // untouched.
        for (var i = 0; i < 4; i++) {
            if (GameDataManager.gameData.ReloadStar[i] <= 10 && GameDataManager.gameData.ReloadStar[i] >0) {
                // Uses Time.deltaTime rather than the time argument.
                GameDataManager.gameData.ReloadStar[i] -= Time.deltaTime;
            }
             else if (GameDataManager.gameData.ReloadStar[i] <= 0) {
                // A finished slot goes back to the idle value 99 and gives one coin, with coins in
                // hand capped at 4.
                GameDataManager.gameData.ReloadStar[i] = 99;
                GameDataManager.gameData.CoinInHand++;
                if (GameDataManager.gameData.CoinInHand > 4) {
                    GameDataManager.gameData.CoinInHand = 4;
                }
            }
        }
    }

    /// <summary>
    /// Starts only the first idle slot, the one at 99 within 0.01, then returns. Its value is
    /// ReloadingTime minus the buff reload, and it must be at most 10 for Update to count it down.
    /// </summary>
    public void ResetLoad() {
        for (var i = 0; i < 4; i++) {
            if (System.Math.Abs(GameDataManager.gameData.ReloadStar[i] - 99f )< 0.01f ) {
                GameDataManager.gameData.ReloadStar[i] = ReloadingTime - BuffManager.Current.GetReload();
                return;
            }
        }
    }
}

public enum TaskType {
    coin20,
    exp20,
    wall,
    shock,
    prize,
    slot,
    /// <summary>
    /// Set explicitly to 10, apart from the others, which run from 0 to 5.
    /// </summary>
    NULL = 10,
}
