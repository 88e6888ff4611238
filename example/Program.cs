using System;
using System.IO;

/// <summary>
/// The host console: `CoinPusherHost [commands-file]` reads commands from the file, else from
/// standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        HostConsole console = new HostConsole(Console.Out);
        using (TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In)
        {
            console.Run(input);
        }
    }
}
