/*
 * Drives the game scripts from text commands in place of a player. The constructor first sends
 * Host's output to the given writer, then resets Host with the seed, registers the scenes, loads
 * MainMenu and steps once. Execute echoes each line and dispatches it through Run(string[]); the
 * input commands and handler calls end with Step so their effects have run before the next line.
 * Script, Piece and Call find their targets among Host.SceneObjects, using reflection on the
 * game's assembly, while Show and Data print the screen, the board and the saved-game figures.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game's scripts: starts the engine stand-in in MainMenu, then reads
/// commands, one a line, echoes each, runs it and prints what it logs.
/// </summary>
public class HostConsole
{
    // The panels that the scripts open and close, listed by `show` while they are open.
    static readonly string[] Panels =
    {
        "Option", "DailyQuest", "bg_wellcome_first", "bg_wellcome", "ico_done1", "Welcome", "Pause", "Shop", "Broke",
        "QuestOption", "ico_done", "CDLayer", "Tips", "UnlockEgypt", "Prize", "Rate", "Btn_Egypt", "Btn_EgyptLock",
        "Popup", "Alterpopup", "Win", "Lose", "Exit", "btn_try", "btn_diamond", "btn_start", "qian",
        "ADC_msg(Clone)", "Achieve(Clone)", "go_Achieved(Clone)", "Fb_NativeFull(Clone)", "fallback", "shine"
    };

    readonly TextWriter output;

    /// <summary>
    /// Host.Out is set before Reset and the scene load so that whatever those calls write goes to
    /// the same writer as the echoes.
    /// </summary>
    public HostConsole(TextWriter output, int seed = 1)
    {
        this.output = output;
        Host.Out = output;
        Host.Reset(seed);
        Scenes.Register();
        Scenes.Persistent();
        Host.LoadScene("MainMenu");
        Step();
    }

    public void Run(TextReader input)
    {
        string line;
        // Reads until ReadLine returns null at the end of input; a failing line does not stop the
        // loop, because Execute catches its exceptions.
        while ((line = input.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public void Execute(string line)
    {
        // Spaces and tabs split the words and empty entries are dropped, so "call  Shop\tOnClick
        // 3" gives four words.
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with '#' are skipped without an echo.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        output.WriteLine("> " + line.Trim());
        try
        {
            // A missing word throws IndexOutOfRangeException and a bad int throws FormatException,
            // so both print as a full "ERROR:" dump, not a short "error:" line.
            Run(words);
        }
        catch (ArgumentException e)
        {
            output.WriteLine("error: " + e.Message);
        }
        catch (Exception e)
        {
            output.WriteLine("ERROR: " + e);
        }
    }

    void Run(string[] w)
    {
        switch (w[0])
        {
            case "scene":
                Host.LoadScene(w[1]);
                Step();
                break;
            case "frames":
                // "frames N" runs exactly N frames, with no extra Step.
                Host.Frames(int.Parse(w[1]));
                break;
            case "wait":
                // Seconds become frames at 30 per second, rounded up: "wait 0.5" runs 15 frames,
                // and "wait 0.01" still runs 1.
                Host.Frames((int)Math.Ceiling(Number(w[1]) * 30));
                break;
            case "call":
                // The optional third word is passed as an int argument to the handler.
                Call(w[1], w[2], w.Length > 3 ? w[3] : null);
                Step();
                break;
            case "screen":
                Host.SetScreen(int.Parse(w[1]), int.Parse(w[2]));
                break;
            case "mouse":
                Host.MousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
                break;
            case "key":
                // The key name is matched without regard to case; an unknown name makes Enum.Parse
                // throw ArgumentException, which prints as "error:".
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                Step();
                break;
            case "tap":
                FingerGestures.RaiseFingerUp(new Vector2(Number(w[1]), Number(w[2])), 0.1f);
                Step();
                break;
            case "drag":
                // A drag always starts at the screen centre and moves only horizontally: on an
                // 800x480 screen, "drag 100" moves from (400,240) and ends at (500,240).
                Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f);
                FingerGestures.RaiseFingerDragMove(from, new Vector2(Number(w[1]), 0));
                FingerGestures.RaiseFingerDragEnd(from + new Vector2(Number(w[1]), 0));
                Step();
                break;
            case "enter":
                Host.TriggerEnter(Script(w[1]).gameObject, Piece(w[2]).GetComponent<Collider>());
                Step();
                break;
            case "fall":
                GameObject piece = Piece(w[1]);
                // Only y changes; x and z are kept.
                piece.transform.position = new Vector3(piece.transform.position.x, -61, piece.transform.position.z);
                Step();
                break;
            case "offer":
                Fyber.OfferWall.Credit(int.Parse(w[1]));
                break;
            case "show":
                Show();
                break;
            case "data":
                Data();
                break;
            default:
                output.WriteLine("unknown command: " + w[0] + " (scene, frames, wait, call, screen, mouse, key, tap, drag, enter, fall, offer, show, data)");
                break;
        }
    }

    /// <summary>
    /// Runs the frame that follows an input, and when it loaded a scene, the new scene's first
    /// frame too, so its scripts have started.
    /// </summary>
    static void Step()
    {
        // If the frame changes the loaded level, a second frame runs so the new scene's scripts
        // have started.
        string level = Application.loadedLevelName;
        Host.Frame();
        if (Application.loadedLevelName != level)
        {
            Host.Frame();
        }
    }

    static float Number(string text)
    {
        // The invariant culture makes "0.5" parse the same way whatever the machine's locale is.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The first active component of that game script, or with "#N" (AchieveItem#6) the one at
    /// that index.
    /// </summary>
    static MonoBehaviour Script(string name)
    {
        // "AchieveItem#6" looks up the type AchieveItem and skips six matches, so it returns the
        // seventh; a non-numeric suffix throws FormatException.
        string[] parts = name.Split('#');
        Type type = typeof(RefreshCoin).Assembly.GetType(parts[0]) ?? throw new ArgumentException("no script " + parts[0]);
        // Only one component per object is considered (GetComponent), and only on objects that are
        // active in the hierarchy and where that component is enabled.
        return Host.SceneObjects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent(type) as MonoBehaviour)
            .Where(script => script != null && script.enabled).Skip(parts.Length > 1 ? int.Parse(parts[1]) : 0).FirstOrDefault()
            ?? throw new ArgumentException("no active " + name);
    }

    /// <summary>
    /// Calls a button handler: a public method with no argument or an int, as a UI button does.
    /// </summary>
    void Call(string script, string method, string arg)
    {
        // A static class of the game (PlatformHelper) is called without a component.
        Type type = typeof(RefreshCoin).Assembly.GetType(script);
        // A static class is abstract and sealed at runtime, so it gets no target; an unknown type
        // name goes to Script, which throws "no script".
        object target = type != null && type.IsAbstract && type.IsSealed ? null : Script(script);
        // The first public method with that name wins if it takes no parameter, or takes exactly
        // one int when an argument is given.
        MethodInfo info = (target?.GetType() ?? type).GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1)
            && (arg == null || m.GetParameters()[0].ParameterType == typeof(int)));
        if (info == null)
        {
            throw new ArgumentException(script + " has no button handler " + method + (arg == null ? "()" : "(int)"));
        }
        // DoNotWrapExceptions lets a handler's own exception surface as itself instead of as
        // TargetInvocationException.
        info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new object[] { int.Parse(arg) }, null);
    }

    /// <summary>
    /// The first live board piece whose name starts with the given name.
    /// </summary>
    static GameObject Piece(string name)
    {
        // The "(Clone)" suffix limits the match to spawned copies, and the prefix match is loose:
        // "Exp1" can return "Exp10(Clone)" or "Exp100(Clone)", whichever comes first in
        // SceneObjects.
        return Host.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.name.StartsWith(name) && go.name.EndsWith("(Clone)"))
            ?? throw new ArgumentException("no piece " + name);
    }

    static string PathOf(Transform t)
    {
        // Builds the hierarchy path recursively up to the root, for example "Canvas/Shop/title".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    void Show()
    {
        output.WriteLine("-- screen (" + Application.loadedLevelName + ")");
        foreach (GameObject go in Host.SceneObjects())
        {
            foreach (Text text in go.GetComponents<Text>())
            {
                if (go.activeInHierarchy && !string.IsNullOrEmpty(text.text))
                {
                    output.WriteLine(PathOf(go.transform) + ": " + text.text);
                }
            }
        }
        // Panels are matched by exact name, and a name is listed again for each active object that
        // carries it.
        List<string> open = Host.SceneObjects().Where(go => go.activeInHierarchy && Panels.Contains(go.name)).Select(go => go.name).ToList();
        output.WriteLine("panels: " + string.Join(", ", open));
        // The piece lists are static fields that outlast scenes, so the board is printed only in a
        // board scene.
        List<GameObject> pieces = PlayRecord.CurrentMode == MODE.EGYPT ? EgyptMain.EgyptCoinList : RefreshCoin.CoinList;
        if (pieces != null && (Application.loadedLevelName == "MainGame" || Application.loadedLevelName == "EgyptGame"))
        {
            // Destroyed entries are dropped and names are grouped without "(Clone)": three
            // "Coin(Clone)" and one "BigCoin(Clone)" print as "Coin x3, BigCoin x1".
            var groups = pieces.Where(p => p != null).GroupBy(p => p.name.Replace("(Clone)", "")).Select(g => g.Key + " x" + g.Count());
            output.WriteLine("board: " + string.Join(", ", groups));
        }
    }

    void Data()
    {
        GameData d = GameDataManager.gameData;
        PlayerAchieve a = d.PlayerAchieve;
        output.WriteLine("-- data");
        output.WriteLine($"coins {d.OwnCoins}  exp {d.PlayerExp}  level {d.PlayerLevel}  charges {d.CoinInHand}  gifts {d.PlayerGift}  diamonds {d.RedDiamond}  slot {d.GetSlotCount}");
        // Wall flags print as digits, so [true, false, true] becomes "101".
        output.WriteLine($"cooldowns wall {d.Wall_CD:0.#} shake {d.Shock_CD:0.#} egypt wall {d.EWall_CD} egypt shake {d.EShock_CD}  bought today wall {d.BuyWallInDay} shake {d.BuyShockInDay}  walls up {string.Join("", d.WallUp.Select(u => u ? 1 : 0))}/{string.Join("", d.EWallUp.Select(u => u ? 1 : 0))}");
        output.WriteLine($"task {d.TaskType} done {PlayRecord.Current.getTodayMossion()}  coin counter {d.coinTaskCounter}  exp counter {d.expTaskCounter}");
        output.WriteLine("prizes " + Counts(PlayRecord.Current.MainGameFav) + "  egypt " + Counts(PlayRecord.Current.EgyptFav) + "  jigsaw " + Counts(PlayRecord.Current.JigCount) + "  egypt unlocked " + Special.Current.IsEgyptUnlock());
        // A null buff list counts as empty, and the buffs of both modes are listed together.
        output.WriteLine("buffs " + string.Join(", ", (d.BuffListClassic ?? new List<Buff>()).Concat(d.BuffListEgypt ?? new List<Buff>()).Select(b => b.Type + " " + b.TimeLeft.ToString("0.#") + "s")));
        // Indexes 0 to 17 cover the 18 AchieveType values, and "(claimed)" marks each one whose
        // reward was taken.
        output.WriteLine("achieved " + string.Join(",", Enumerable.Range(0, 18).Where(i => a.IsAchieved[i]).Select(i => i + (a.IsGetReward[i] ? "(claimed)" : ""))) + "  badge " + GameDataManager.Init.AchieveCount);
    }

    static string Counts(Dictionary<string, int> counts)
    {
        // Zero counts are left out: {a=2, b=0} prints as "a=2".
        return string.Join(" ", counts.Where(p => p.Value != 0).Select(p => p.Key + "=" + p.Value));
    }
}
