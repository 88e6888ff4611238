using System;

/// <summary>
/// Asks the store for a purchase. The store's answer comes back to Shop.processPurchaseFinished
/// as "productId@@@@orderKey", and only the order key stored here is honoured.
/// </summary>
public class IAPInterface
{
    public static readonly IAPInterface Init = new IAPInterface();

    public void Buy(string productId)
    {
        GameDataManager.gameData.GoodsLD = Guid.NewGuid().ToString("N");
        GameDataManager.Init.Save(false);
        GameHelper.Init.JavaCall("Buy", productId, GameDataManager.gameData.GoodsLD);
    }
}
