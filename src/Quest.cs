/*
 * Fills the daily-quest label with text for the saved TaskType, then hides the quest panel until
 * something shows it. Both objects are found by name, so "txt_Target" and "DailyQuest" must exist
 * when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest : MonoBehaviour {

    GameObject Current;
    Text txt_target;

	void Start () {
        GameObject txt = GameObject.Find("txt_Target");
        txt_target = txt.GetComponent<Text>();

        Current = GameObject.Find("DailyQuest");
        string targetStr = string.Empty;

        // Task types with no case here, such as NULL, leave the label empty.
        switch (GameDataManager.gameData.TaskType)
        {
            case TaskType.coin20:
                targetStr = "Get 20 coins";
                break;
            case TaskType.exp20:
                targetStr = "Get 20 exp";
                break;
            case TaskType.wall:
                targetStr = "Use the coin wall once";
                break;
            case TaskType.shock:
                targetStr = "Use the shake once";
                break;
            case TaskType.prize:
                targetStr = "Get a prize";
                break;
            case TaskType.slot:
                targetStr = "Use the slot once";
                break;
        }
        txt_target.text = targetStr;

        Current.SetActive(false);
	}

    /// <summary>
    /// Only index 0 does anything: it closes the panel again. Any other index is ignored.
    /// </summary>
    public void OnClick(int index)
    {
        switch (index)
        {
            case 0:
                Current.SetActive(false);
                break;
        }
    }
}
