using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The achievements panel: one AchieveItem row per Config.AchieveInfos. It pauses the board while
/// open, turns a row claimable when the board reports it, and makes room for its native ad.
/// </summary>
public class AchieveScript : MonoBehaviour
{
    private const float RowHeight = 120f;

    private readonly List<AchieveItem> rows = new List<AchieveItem>();
    private RefreshCoin classic;
    private EgyptMain egypt;
    private ADFbNative native;

    private void Start()
    {
        transform.SetParent(GameObject.Find("Canvas").transform, false);
        Time.timeScale = 0;
        BuffManager.Current.runEnable = false;
        GameObject prefab = Resources.Load<GameObject>("Prefabs/UI/AchieveItem");
        for (int i = 0; i < Config.AchieveInfos.Count; i++)
        {
            GameObject row = (GameObject)Instantiate(prefab);
            row.transform.SetParent(transform, false);
            AchieveItem item = row.GetComponent<AchieveItem>();
            item.AchieveInfo = Config.AchieveInfos[i];
            item.SetPosition(-i * RowHeight);
            rows.Add(item);
        }
        classic = FindObjectOfType<RefreshCoin>();
        egypt = FindObjectOfType<EgyptMain>();
        if (classic != null)
        {
            classic.OnAchieved += OnAchieved;
        }
        if (egypt != null)
        {
            egypt.OnAchieved += OnAchieved;
        }
        native = GetComponentInChildren<ADFbNative>();
        native.NativeSuccessed += OnNativeLoaded;
        native.NativeFailed += OnNativeFailed;
    }

    private void OnAchieved(int index)
    {
        rows[index].Achieved();
    }

    private void OnNativeLoaded(NativeType type)
    {
        MoveRows(-native.GetComponent<RectTransform>().sizeDelta.y);
    }

    private void OnNativeFailed(NativeType type, string error)
    {
        MoveRows(0);
    }

    private void MoveRows(float delta)
    {
        foreach (AchieveItem row in rows)
        {
            row.Move(delta);
        }
    }

    /// <summary>
    /// 0 closes the panel and resumes the board.
    /// </summary>
    public void OnClick(int index)
    {
        if (index == 0)
        {
            if (classic != null)
            {
                classic.OnAchieved -= OnAchieved;
            }
            if (egypt != null)
            {
                egypt.OnAchieved -= OnAchieved;
            }
            native.NativeSuccessed -= OnNativeLoaded;
            native.NativeFailed -= OnNativeFailed;
            Time.timeScale = 1;
            BuffManager.Current.runEnable = true;
            // The board recounts its badge for the bonuses claimed here.
            GameDataManager.Init.AchieveIndex = -2;
            Destroy(gameObject);
        }
    }
}
