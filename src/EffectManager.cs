using DG.Tweening;
using UnityEngine;

/// <summary>
/// Screen effects that are not tied to one scene script.
/// </summary>
public class EffectManager
{
    public static readonly EffectManager Instance = new EffectManager();

    /// <summary>
    /// A gift icon flies from the collected piece's screen point to the gift button and goes.
    /// </summary>
    public void StartGiftboxEffect(Vector3 screenPoint, Transform canvas, Vector3 target)
    {
        GameObject icon = (GameObject)Object.Instantiate(Resources.Load("Prefabs/UI/go_Giftbox"));
        icon.transform.SetParent(canvas, false);
        icon.transform.position = screenPoint;
        icon.transform.DOMove(target, 0.8f).SetUpdate(true).OnComplete(delegate()
        {
            Object.Destroy(icon);
        });
    }
}
