using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A running power-up: its type and the seconds it has left. Kept in the saved game.
/// </summary>
public class Buff
{
    public BuffType Type;
    public float TimeLeft;
}

/// <summary>
/// Runs the prize power-ups. The running buffs are the current mode's list in the saved game, so
/// they outlast scenes and saves; their time runs only while runEnable is on (the board is playing).
/// </summary>
public class BuffManager : MonoBehaviour
{
    public static BuffManager Current;
    public bool runEnable;

    private void Awake()
    {
        Current = this;
    }

    private List<Buff> Buffs
    {
        get
        {
            if (PlayRecord.CurrentMode == MODE.EGYPT)
            {
                return GameDataManager.gameData.BuffListEgypt ?? (GameDataManager.gameData.BuffListEgypt = new List<Buff>());
            }
            return GameDataManager.gameData.BuffListClassic ?? (GameDataManager.gameData.BuffListClassic = new List<Buff>());
        }
    }

    private void Update()
    {
        if (!runEnable)
        {
            return;
        }
        List<Buff> buffs = Buffs;
        for (int i = buffs.Count - 1; i >= 0; i--)
        {
            buffs[i].TimeLeft -= Time.deltaTime;
            if (buffs[i].TimeLeft <= 0)
            {
                buffs.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Starts a buff and returns "", or returns why it can't be used.
    /// </summary>
    public string AddBuff(BuffType type)
    {
        if (IsRunning(type))
        {
            return "It has been used";
        }
        if (type == BuffType.Hourglass && !Config.HourglassUsable)
        {
            return "Use it when the wall is up";
        }
        float time = type == BuffType.Crown ? 30 : type == BuffType.Hourglass ? Config.HourGlassTime : 20;
        Buffs.Add(new Buff { Type = type, TimeLeft = time });
        return "";
    }

    public bool IsFreeze()
    {
        return IsRunning(BuffType.Hourglass);
    }

    public int GetCoinDropped()
    {
        return IsRunning(BuffType.Key) ? 1 : 0;
    }

    public bool IsGetPrizeDropped()
    {
        return IsRunning(BuffType.Spring);
    }

    public int GetExpMultiplier()
    {
        return IsRunning(BuffType.Crown) ? 2 : 1;
    }

    /// <summary>
    /// The cut in the coin reload time; none of the four buffs cuts it.
    /// </summary>
    public float GetReload()
    {
        return 0;
    }

    private bool IsRunning(BuffType type)
    {
        return Buffs.Exists(buff => buff.Type == type);
    }
}
