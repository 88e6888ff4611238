using UnityEngine;

/// <summary>
/// The offer wall: opening it, and crediting the coins the user earned on it.
/// </summary>
public class FyberManager
{
    public static readonly FyberManager Instance = new FyberManager();

    /// <summary>
    /// Asks for the coins earned since the last request; the board's camera credits them.
    /// </summary>
    public void RequestVirtualCurrency()
    {
        int coins = Fyber.OfferWall.RequestCurrency();
        if (coins > 0)
        {
            GameDataManager.gameData.PlayerFyberCoin += coins;
            GameObject.Find("Main Camera").SendMessage("CheckFyberEffect");
        }
    }

    public void ShowOfferWall()
    {
        Fyber.OfferWall.Show();
    }
}
