using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup for an achievement just reached: shows its title, then goes after 2 s of real time.
/// </summary>
public class Achieved : MonoBehaviour
{
    public int AchieveIndex;

    private void Start()
    {
        transform.Find("title").GetComponent<Text>().text = Config.AchieveInfos[AchieveIndex].Title;
        StartCoroutine(Close());
    }

    private IEnumerator Close()
    {
        yield return StartCoroutine(GameHelper.Init.WaitForRealSeconds(2f));
        Destroy(gameObject);
    }
}
