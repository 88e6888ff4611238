using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game through the host console, in this process. The engine and the game keep
/// static state, so each start puts every static field of the game back to its first value and
/// loads the saved game as the program's start does; a first start also clears the saved game.
/// Tests run one at a time.
/// </summary>
public sealed class Game
{
    public static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "coinpusher-tests-" + Environment.ProcessId);

    // The first value of every static field of the game, put back on each start.
    static readonly (FieldInfo field, object value)[] firstValues;

    static Game()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
        Type[] types = typeof(GameDataManager).Assembly.GetTypes()
            .Where(t => !t.Name.Contains('<') && !t.ContainsGenericParameters && t != typeof(GameDataManager)).ToArray();
        foreach (Type type in types)
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
        }
        firstValues = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();
    }

    readonly StringWriter log = new StringWriter();
    public readonly HostConsole Console;

    Game()
    {
        Console = new HostConsole(log);
    }

    /// <summary>
    /// A first start: no saved game.
    /// </summary>
    public static Game Start()
    {
        if (Directory.Exists(SaveFolder))
        {
            Directory.Delete(SaveFolder, true);
        }
        Directory.CreateDirectory(SaveFolder);
        return Restart();
    }

    /// <summary>
    /// A new start of the program on the saved game that is there.
    /// </summary>
    public static Game Restart()
    {
        foreach ((FieldInfo field, object value) in firstValues)
        {
            field.SetValue(null, value);
        }
        typeof(GameDataManager).GetMethod("Load", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        return new Game();
    }

    /// <summary>
    /// Runs console commands and returns what they printed.
    /// </summary>
    public string Run(params string[] commands)
    {
        log.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            Console.Execute(command);
        }
        string output = log.ToString();
        Assert.False(output.Contains("ERROR"), output);
        return output;
    }

    public static GameData Data => GameDataManager.gameData;

    public static UnityEngine.GameObject Camera => UnityEngine.GameObject.Find("Main Camera");

    /// <summary>
    /// A first start on the classic board with the welcome panel closed and a task that no test
    /// action completes.
    /// </summary>
    public static Game ClassicBoard()
    {
        Game game = Start();
        Data.TaskType = TaskType.exp20;
        Data.expTaskCounter = 1000;
        game.Run("call ChooseScene OnClick 0", "call InitCoins OnClick 0");
        return game;
    }

    /// <summary>
    /// The open panels of the last `show` in the output.
    /// </summary>
    public static string[] Panels(string output)
    {
        string line = output.Split('\n').Last(l => l.StartsWith("panels:"));
        return line.Substring(7).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }

    public static string SaveFile => Path.Combine(SaveFolder, "GameData.xml");

    /// <summary>
    /// Changes the saved game on disk, as a later start will read it.
    /// </summary>
    public static void EditSave(Action<GameData> edit)
    {
        XmlHelper<GameData> xml = new XmlHelper<GameData>();
        GameData data = xml.DeserializeObject(SaveFile);
        edit(data);
        xml.SerializeObject(data, SaveFile);
    }
}
