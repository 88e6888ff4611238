using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the board's pieces. It sits on "Main Camera" beside the board script and InitCoins, which
/// send it the piece to make and where; each piece joins the current mode's list.
/// </summary>
public class CoinCreator : MonoBehaviour
{
    private void AddCoins(Vector3 position)
    {
        Create(PlayRecord.CurrentMode == MODE.EGYPT ? "EgyptCoin" : "Coin", position);
    }

    private void AddSilverCoin(Vector3 position)
    {
        Create("SilverCoin", position);
    }

    private void BigCoin(Vector3 position)
    {
        Create("BigCoin", position);
    }

    // The props that Special.LuckyDrawProp draws.
    private void Coin_Exp_10(Vector3 position) { Create("Exp10", position); }
    private void Coin_Exp_15(Vector3 position) { Create("Exp15", position); }
    private void Coin_Exp_30(Vector3 position) { Create("Exp30", position); }
    private void Coin_Exp_50(Vector3 position) { Create("Exp50", position); }
    private void Coin_Exp_70(Vector3 position) { Create("Exp70", position); }
    private void Coin_Exp_100(Vector3 position) { Create("Exp100", position); }
    private void Coin_Wall_ALL(Vector3 position) { Create("ItemAllWall", position); }
    private void Coin_Wall_Back(Vector3 position) { Create("ItemHalfWall", position); }
    private void Coin_Wall_Side(Vector3 position) { Create("ItemSideWall", position); }
    private void Coin_SuperCoin(Vector3 position) { Create("BigCoin", position); }
    private void Coin_StrongSlider(Vector3 position) { Create("ItemSlider", position); }
    private void Coin_Random(Vector3 position) { Create("ItemRandom", position); }
    private void Coin_Green(Vector3 position) { Create("ItemGreenJew", position); }

    private void Create(string prefabName, Vector3 position)
    {
        GameObject piece = (GameObject)Instantiate(Resources.Load<GameObject>("Prefabs/" + prefabName), position, Quaternion.identity);
        // The first board is laid before the board's Start makes its list.
        if (PlayRecord.CurrentMode == MODE.EGYPT)
        {
            (EgyptMain.EgyptCoinList ?? (EgyptMain.EgyptCoinList = new List<GameObject>())).Add(piece);
        }
        else
        {
            (RefreshCoin.CoinList ?? (RefreshCoin.CoinList = new List<GameObject>())).Add(piece);
        }
    }
}
