using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of jobs.md, each played from the start through the host console.
/// </summary>
public class JobTests
{
    [Fact]
    public void MenuShowsTheEgyptLockAndAsksForTheBanner()
    {
        Game game = Game.Start();
        string output = game.Run("frames 15", "show");
        Assert.Contains("panels: Option, Btn_EgyptLock", output);
        Assert.Contains("[ad] banner BANNER_HEIGHT_50 load YOUR_FB_BANNER_PLACEMENT_ID", output);
    }

    [Fact]
    public void SavedBoardComesBackOnANewStart()
    {
        Game game = Game.Start();
        game.Run("call ChooseScene OnClick 0", "mouse 250 400", "call RefreshCoin OnClick 7", "call RefreshCoin OnClick 9", "call Pause OnClick 1");
        Assert.Equal(34, Game.Data.NormalGame.Count);
        game = Game.Restart();
        string output = game.Run("call ChooseScene OnClick 0", "show", "data");
        Assert.Contains("board: Coin x34", output);
        Assert.Contains("coins 59", output);
    }
}
