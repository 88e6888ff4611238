/*
 * Runs the slot-machine mini-game scene. Start turns the saved GetSlotCount into spin credits and
 * looks up every reel image, light and text by name. OnClick(3) spends a credit and decides the
 * outcome up front with a weighted roll. Update spins the three reels with random sprites and
 * stops them after 1, 2 and 3 seconds through ShowRoll, which lays out the chosen middle row; it
 * then blinks the winning symbols once CheckResult has set the payout. Three seconds later, timed
 * by GameHelper, OnClick(4) writes the credits back, pays the coins and shows the Broke panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class Slot : MonoBehaviour
{
	#region === 系统变量 ===
	private GameObject Popup, Broke;

	private Text credits, coin, win, Final;
	private GameObject[] BigLight, SmallLight;
	private Button btn_spin;
	private Image[] Col1, Col2, Col3;
	/// <summary>
	/// Each symbol array is read at frame 0 while the reels roll and at frames 1 and 2 once they
	/// have stopped and are blinking, so each array needs at least three sprites.
	/// </summary>
	public Sprite[] Tex7, TexCherry, TexBluebar, TexGreenbar, TexWild;
	public Sprite spin_nor, spin_on;
	private Dictionary<string, Sprite[]> AllTex;
	/// <summary>
	/// Credits counts the spins left; AddCoin is the stake of the current spin and WinCount the
	/// payout of the last one.
	/// </summary>
	private int AddCoin = 0, Credits = 10, WinCount = 0;
	private bool LightRound = true;
	private float lightIndex = 0.0f;
	/// <summary>
	/// Reel symbol order used by GetRollRdm; these names must match the keys that Start adds to
	/// AllTex.
	/// </summary>
	private string[] AllName = new string[] { "7", "Cherry", "2bar", "3bar", "Wild" };
	/// <summary>
	/// Local y of the up, middle and down row images, restored before every spin.
	/// </summary>
	private float[] OriginPos = new float[] { 239.3f, 111.6f, -20.8f };
	private bool RunRoll = false;
	private float RollTimer = 0.0f;
	private bool RunShine = false;
	private float ShineTimer = 0.0f;
	private bool ShineChange = false;
	public AudioSource audio_bg, audio_spin;
	/// <summary>
	/// stop[n] is set once reel n has landed, so ShowRoll runs only once per reel in each spin.
	/// </summary>
	private bool[] stop = new bool[3];

	/// <summary>
	/// RdmBlank picks which reel (0 to 2) breaks the cherry line for B_8 and B_3 outcomes; RdmSpin
	/// holds the weight roll.
	/// </summary>
	private int RdmBlank = 0, RdmSpin = 0;

	private Bonus SpinBonus = Bonus.B_3;
	/// <summary>
	/// Cumulative thresholds for the spin roll, where the first entry whose value is at least
	/// RdmSpin wins. Visited in this order, a roll of 0 or 1 gives B_150, 2 to 3 gives B_80, 4 to 9
	/// B_50, 10 to 21 B_20, 22 to 35 B_15, 36 to 60 B_8, and anything above 60 gives B_3.
	/// </summary>
	private Dictionary<Bonus, int> dic_bonus = new Dictionary<Bonus, int>()
	{
		{Bonus.B_150, 1},
		{Bonus.B_80,3},
		{Bonus.B_50,9},
		{Bonus.B_20,21},
		{Bonus.B_15,35},
		{Bonus.B_8,60},
		{Bonus.B_3,100},
	};
	#endregion

	private void Start()
	{
		if (GameDataManager.gameData.isSound)
		{
			audio_bg.Play();
		}
		// The counter is raised before any spin, so on the first visit it equals 1 and OnClick(3)
		// forces a B_50 result.
		GameDataManager.gameData.EnterSlotCount++;
		// Ten slot points make one credit, and integer division drops the remainder: a saved 10
		// gives one credit, while 9 gives none.
		Credits = GameDataManager.gameData.GetSlotCount / 10;
		AllTex = new Dictionary<string, Sprite[]>();
		AllTex.Add("7", Tex7);
		AllTex.Add("Cherry", TexCherry);
		AllTex.Add("2bar", TexBluebar);
		AllTex.Add("3bar", TexGreenbar);
		AllTex.Add("Wild", TexWild);

		// Popup and Broke, and the texts found with them, are looked up before they are
		// deactivated, since GameObject.Find does not return inactive objects.
		Popup = GameObject.Find("Popup");
		GameObject temp = GameObject.Find("Text_credits");
		credits = temp.GetComponent<Text>();
		credits.text = Credits.ToString();
		temp = GameObject.Find("Text_coin");
		coin = temp.GetComponent<Text>();
		coin.text = AddCoin.ToString();
		temp = GameObject.Find("Text_win");
		win = temp.GetComponent<Text>();
		Popup.SetActive(false);

		Broke = GameObject.Find("Broke");
		temp = GameObject.Find("Text_final");
		Final = temp.GetComponent<Text>();
		Broke.SetActive(false);

		temp = GameObject.Find("btn_spin");
		btn_spin = temp.GetComponent<Button>();

		BigLight = new GameObject[19];
		for (int i = 0; i < 19; i++)
		{
			BigLight[i] = GameObject.Find("b" + (i + 1));
		}
		SmallLight = new GameObject[22];
		for (int i = 0; i < 22; i++)
		{
			SmallLight[i] = GameObject.Find("s" + (i + 1));
		}

		// Reel images are named by column digit plus row, so 2middle becomes Col2[1], the middle
		// row that carries the result.
		string[] rows = new string[] { "up", "middle", "down" };
		Col1 = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			temp = GameObject.Find("1" + rows[i]);
			Col1[i] = temp.GetComponent<Image>();
		}
		Col2 = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			temp = GameObject.Find("2" + rows[i]);
			Col2[i] = temp.GetComponent<Image>();
		}
		Col3 = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			temp = GameObject.Find("3" + rows[i]);
			Col3[i] = temp.GetComponent<Image>();
		}
	}
	private void Update()
	{
		if (RunRoll)
		{
			// RollTimer runs on scaled time, so reel 1 lands after 1 second, reel 2 after 2 and
			// reel 3 after 3; until then each frame draws random symbols at frame 0.
			RollTimer += Time.deltaTime;
			if (RollTimer < 1.0f)
			{
				Col1[0].sprite = AllTex[GetRollRdm()][0];
				Col1[1].sprite = AllTex[GetRollRdm()][0];
				Col1[2].sprite = AllTex[GetRollRdm()][0];
			}
			else if (!stop[0])
			{
				stop[0] = true;
				ShowRoll(0);
			}
			if (RollTimer < 2.0f)
			{
				Col2[0].sprite = AllTex[GetRollRdm()][0];
				Col2[1].sprite = AllTex[GetRollRdm()][0];
				Col2[2].sprite = AllTex[GetRollRdm()][0];
			}
			else if (!stop[1])
			{
				stop[1] = true;
				ShowRoll(1);
			}
			if (RollTimer < 3.0f)
			{
				Col3[0].sprite = AllTex[GetRollRdm()][0];
				Col3[1].sprite = AllTex[GetRollRdm()][0];
				Col3[2].sprite = AllTex[GetRollRdm()][0];
			}
			else if (!stop[2])
			{
				// The third reel ends the spin: rolling stops, blinking starts, and CheckResult
				// sets the payout and re-enables the button in the same frame.
				stop[2] = true;
				ShowRoll(2);
				RunRoll = false;
				RunShine = true;
				CheckResult();
			}
		}

		if (RunShine)
		{
			// Blinking runs on unscaled time and swaps frames 1 and 2 every 0.2 seconds, on the
			// middle row only.
			ShineTimer += Time.unscaledDeltaTime;
			if (ShineTimer >= 0.2f)
			{
				ShineTimer = 0;
				ShineChange = !ShineChange;
				switch (SpinBonus)
				{
					case Bonus.B_150:
						if (ShineChange)
						{
							Col1[1].sprite = AllTex["Wild"][1];
							Col2[1].sprite = AllTex["Wild"][1];
							Col3[1].sprite = AllTex["Wild"][1];
						}
						else
						{
							Col1[1].sprite = AllTex["Wild"][2];
							Col2[1].sprite = AllTex["Wild"][2];
							Col3[1].sprite = AllTex["Wild"][2];
						}
						break;
					case Bonus.B_80:
						if (ShineChange)
						{
							Col1[1].sprite = AllTex["7"][1];
							Col2[1].sprite = AllTex["7"][1];
							Col3[1].sprite = AllTex["7"][1];
						}
						else
						{
							Col1[1].sprite = AllTex["7"][2];
							Col2[1].sprite = AllTex["7"][2];
							Col3[1].sprite = AllTex["7"][2];
						}
						break;
					case Bonus.B_50:
						if (ShineChange)
						{
							Col1[1].sprite = AllTex["3bar"][1];
							Col2[1].sprite = AllTex["3bar"][1];
							Col3[1].sprite = AllTex["3bar"][1];
						}
						else
						{
							Col1[1].sprite = AllTex["3bar"][2];
							Col2[1].sprite = AllTex["3bar"][2];
							Col3[1].sprite = AllTex["3bar"][2];
						}
						break;
					case Bonus.B_20:
						if (ShineChange)
						{
							Col1[1].sprite = AllTex["2bar"][1];
							Col2[1].sprite = AllTex["2bar"][1];
							Col3[1].sprite = AllTex["2bar"][1];
						}
						else
						{
							Col1[1].sprite = AllTex["2bar"][2];
							Col2[1].sprite = AllTex["2bar"][2];
							Col3[1].sprite = AllTex["2bar"][2];
						}
						break;
					case Bonus.B_15:
						if (ShineChange)
						{
							Col1[1].sprite = AllTex["Cherry"][1];
							Col2[1].sprite = AllTex["Cherry"][1];
							Col3[1].sprite = AllTex["Cherry"][1];
						}
						else
						{
							Col1[1].sprite = AllTex["Cherry"][2];
							Col2[1].sprite = AllTex["Cherry"][2];
							Col3[1].sprite = AllTex["Cherry"][2];
						}
						break;
					case Bonus.B_8:
						// For B_8 the two reels other than RdmBlank blink, so RdmBlank 1 blinks
						// Col1 and Col3.
						if (ShineChange)
						{
							if (RdmBlank == 0)
							{
								Col2[1].sprite = AllTex["Cherry"][1];
								Col3[1].sprite = AllTex["Cherry"][1];
							}
							else if (RdmBlank == 1)
							{
								Col1[1].sprite = AllTex["Cherry"][1];
								Col3[1].sprite = AllTex["Cherry"][1];
							}
							else if (RdmBlank == 2)
							{
								Col1[1].sprite = AllTex["Cherry"][1];
								Col2[1].sprite = AllTex["Cherry"][1];
							}
						}
						else
						{
							if (RdmBlank == 0)
							{
								Col2[1].sprite = AllTex["Cherry"][2];
								Col3[1].sprite = AllTex["Cherry"][2];
							}
							else if (RdmBlank == 1)
							{
								Col1[1].sprite = AllTex["Cherry"][2];
								Col3[1].sprite = AllTex["Cherry"][2];
							}
							else if (RdmBlank == 2)
							{
								Col1[1].sprite = AllTex["Cherry"][2];
								Col2[1].sprite = AllTex["Cherry"][2];
							}
						}
						break;
					case Bonus.B_3:
						// For B_3 only the reel at RdmBlank blinks, matching the single cherry
						// that ShowRoll placed there.
						if (ShineChange)
						{
							if (RdmBlank == 0)
							{
								Col1[1].sprite = AllTex["Cherry"][1];
							}
							else if (RdmBlank == 1)
							{
								Col2[1].sprite = AllTex["Cherry"][1];
							}
							else if (RdmBlank == 2)
							{
								Col3[1].sprite = AllTex["Cherry"][1];
							}
						}
						else
						{
							if (RdmBlank == 0)
							{
								Col1[1].sprite = AllTex["Cherry"][2];
							}
							else if (RdmBlank == 1)
							{
								Col2[1].sprite = AllTex["Cherry"][2];
							}
							else if (RdmBlank == 2)
							{
								Col3[1].sprite = AllTex["Cherry"][2];
							}
						}
						break;
				}
			}
		}

		if (LightRound)
		{
			// The chase advances ten bulbs per second. Each frame every bulb goes dark and eight
			// consecutive big lights starting at index are relit, wrapping past 18, so index 15
			// lights 15 to 18 and 0 to 3.
			lightIndex += Time.deltaTime * 10;
			int index = (int)lightIndex % 19;
			for(int i = 0; i < 19; i++)
			{
				BigLight[i].SetActive(false);
			}
			for(int i = 0; i < 22; i++)
			{
				SmallLight[i].SetActive(false);
			}
			for (int i = index; i < (index + 8); i++)
			{
				int pos = 0;
				if (i > 18)
				{
					pos = i - 19;
				}
				else
				{
					pos = i;
				}
				// Each big light also lights small lights pos and pos + 1, so the chase only ever
				// reaches SmallLight 0 to 19.
				LightBig(pos);
			}
		}
        
        // Escape leaves the mini-game the same way button 2 does.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnClick(2);
        }        
	}
	/// <summary>
	/// Freezes reel i on the outcome chosen at spin time. The middle row gets the winning symbol,
	/// and the up and down rows get a symbol from GetRollRdm that differs from it.
	/// </summary>
	private void ShowRoll(int i)
	{
		if (i == 0)
		{
			switch (SpinBonus)
			{
				case Bonus.B_150:
					Col1[1].sprite = AllTex["Wild"][1];
					Col1[0].sprite = AllTex[GetRollRdm("Wild")][1];
					Col1[2].sprite = AllTex[GetRollRdm("Wild")][1];
					break;
				case Bonus.B_80:
					Col1[1].sprite = AllTex["7"][1];
					Col1[0].sprite = AllTex[GetRollRdm("7")][1];
					Col1[2].sprite = AllTex[GetRollRdm("7")][1];
					break;
				case Bonus.B_50:
					Col1[1].sprite = AllTex["3bar"][1];
					Col1[0].sprite = AllTex[GetRollRdm("3bar")][1];
					Col1[2].sprite = AllTex[GetRollRdm("3bar")][1];
					break;
				case Bonus.B_20:
					Col1[1].sprite = AllTex["2bar"][1];
					Col1[0].sprite = AllTex[GetRollRdm("2bar")][1];
					Col1[2].sprite = AllTex[GetRollRdm("2bar")][1];
					break;
				case Bonus.B_15:
					Col1[1].sprite = AllTex["Cherry"][1];
					Col1[0].sprite = AllTex[GetRollRdm("Cherry")][1];
					Col1[2].sprite = AllTex[GetRollRdm("Cherry")][1];
					break;
				case Bonus.B_8:
					// B_8 gives two cherries: the reel at RdmBlank shows a non-cherry symbol and
					// the other reels show a cherry.
					if (RdmBlank == i)
					{
						Col1[1].sprite = AllTex[GetRollRdm("Cherry")][1];
					}
					else
					{
						Col1[1].sprite = AllTex["Cherry"][1];
					}
					Col1[0].sprite = AllTex[GetRollRdm("Cherry")][1];
					Col1[2].sprite = AllTex[GetRollRdm("Cherry")][1];
					break;
				case Bonus.B_3:
					// B_3 is the reverse: only the reel at RdmBlank shows a cherry and the other
					// reels show something else.
					if (RdmBlank == i)
					{
						Col1[1].sprite = AllTex["Cherry"][1];
					}
					else
					{
						Col1[1].sprite = AllTex[GetRollRdm("Cherry")][1];
					}
					Col1[0].sprite = AllTex[GetRollRdm("Cherry")][1];
					Col1[2].sprite = AllTex[GetRollRdm("Cherry")][1];
					break;
			}
		}
		else if (i == 1)
		{
			switch (SpinBonus)
			{
				case Bonus.B_150:
					Col2[1].sprite = AllTex["Wild"][1];
					Col2[0].sprite = AllTex[GetRollRdm("Wild")][1];
					Col2[2].sprite = AllTex[GetRollRdm("Wild")][1];
					break;
				case Bonus.B_80:
					Col2[1].sprite = AllTex["7"][1];
					Col2[0].sprite = AllTex[GetRollRdm("7")][1];
					Col2[2].sprite = AllTex[GetRollRdm("7")][1];
					break;
				case Bonus.B_50:
					Col2[1].sprite = AllTex["3bar"][1];
					Col2[0].sprite = AllTex[GetRollRdm("3bar")][1];
					Col2[2].sprite = AllTex[GetRollRdm("3bar")][1];
					break;
				case Bonus.B_20:
					Col2[1].sprite = AllTex["2bar"][1];
					Col2[0].sprite = AllTex[GetRollRdm("2bar")][1];
					Col2[2].sprite = AllTex[GetRollRdm("2bar")][1];
					break;
				case Bonus.B_15:
					Col2[1].sprite = AllTex["Cherry"][1];
					Col2[0].sprite = AllTex[GetRollRdm("Cherry")][1];
					Col2[2].sprite = AllTex[GetRollRdm("Cherry")][1];
					break;
				case Bonus.B_8:
					if (RdmBlank == i)
					{
						Col2[1].sprite = AllTex[GetRollRdm("Cherry")][1];
					}
					else
					{
						Col2[1].sprite = AllTex["Cherry"][1];
					}
					Col2[0].sprite = AllTex[GetRollRdm("Cherry")][1];
					Col2[2].sprite = AllTex[GetRollRdm("Cherry")][1];
					break;
				case Bonus.B_3:

					if (RdmBlank == i)
					{
						Col2[1].sprite = AllTex["Cherry"][1];
					}
					else
					{
						Col2[1].sprite = AllTex[GetRollRdm("Cherry")][1];
					}
					Col2[0].sprite = AllTex[GetRollRdm("Cherry")][1];
					Col2[2].sprite = AllTex[GetRollRdm("Cherry")][1];
					break;
			}
		}
		else if (i == 2)
		{
			switch (SpinBonus)
			{
				case Bonus.B_150:
					Col3[1].sprite = AllTex["Wild"][1];
					Col3[0].sprite = AllTex[GetRollRdm("Wild")][1];
					Col3[2].sprite = AllTex[GetRollRdm("Wild")][1];
					break;
				case Bonus.B_80:
					Col3[1].sprite = AllTex["7"][1];
					Col3[0].sprite = AllTex[GetRollRdm("7")][1];
					Col3[2].sprite = AllTex[GetRollRdm("7")][1];
					break;
				case Bonus.B_50:
					Col3[1].sprite = AllTex["3bar"][1];
					Col3[0].sprite = AllTex[GetRollRdm("3bar")][1];
					Col3[2].sprite = AllTex[GetRollRdm("3bar")][1];
					break;
				case Bonus.B_20:
					Col3[1].sprite = AllTex["2bar"][1];
					Col3[0].sprite = AllTex[GetRollRdm("2bar")][1];
					Col3[2].sprite = AllTex[GetRollRdm("2bar")][1];
					break;
				case Bonus.B_15:
					Col3[1].sprite = AllTex["Cherry"][1];
					Col3[0].sprite = AllTex[GetRollRdm("Cherry")][1];
					Col3[2].sprite = AllTex[GetRollRdm("Cherry")][1];
					break;
				case Bonus.B_8:
					if (RdmBlank == i)
					{
						Col3[1].sprite = AllTex[GetRollRdm("Cherry")][1];
					}
					else
					{
						Col3[1].sprite = AllTex["Cherry"][1];
					}
					Col3[0].sprite = AllTex[GetRollRdm("Cherry")][1];
					Col3[2].sprite = AllTex[GetRollRdm("Cherry")][1];
					break;
				case Bonus.B_3:
					if (RdmBlank == i)
					{
						Col3[1].sprite = AllTex["Cherry"][1];
					}
					else
					{
						Col3[1].sprite = AllTex[GetRollRdm("Cherry")][1];
					}
					Col3[0].sprite = AllTex[GetRollRdm("Cherry")][1];
					Col3[2].sprite = AllTex[GetRollRdm("Cherry")][1];
					break;
			}
		}
	}
	private void CheckResult()
	{
		// Payout per outcome; B_8 pays 10 and B_3 pays 6.
		switch (SpinBonus)
		{
			case Bonus.B_150:
				WinCount = 150;
				break;
			case Bonus.B_80:
				WinCount = 80;
				break;
			case Bonus.B_50:
				WinCount = 50;
				break;
			case Bonus.B_20:
				WinCount = 20;
				break;
			case Bonus.B_15:
				WinCount = 15;
				break;
			case Bonus.B_8:
				WinCount = 10;
				break;
			case Bonus.B_3:
				WinCount = 6;
				break;
		}
		// Restores the spin button and clears the stake; the coins are paid three seconds later in
		// OnClick(4), not here.
		btn_spin.image.sprite = spin_nor;
		btn_spin.interactable = true;
		AddCoin = 0;
		win.text = WinCount.ToString();
		Final.text = WinCount.ToString();
		StartCoroutine(DelayShowBroke(3.0f));
		if (GameDataManager.gameData.isSound)
		{
			audio_spin.Stop();
		}
	}

	public IEnumerator DelayShowBroke(float delaytime)
	{
		// Waits on GameHelper's WaitForRealSeconds coroutine before running the payout step
		// through OnClick(4).
		yield return StartCoroutine(GameHelper.Init.WaitForRealSeconds(delaytime));
		OnClick(4);
	}

	/// <summary>
	/// Returns a random symbol name; when beside is set, the result is never beside itself.
	/// </summary>
	private string GetRollRdm(string beside = "")
	{
		if (string.IsNullOrEmpty(beside))
		{
			return AllName[Random.Range(0, AllName.Length)];
		}
		else
		{
			int nowindex = AllName.ToList().IndexOf(beside);
			int rdm = 0;
			// A symbol at either end of the list draws evenly from the other four. An inner symbol
			// first flips a coin for below or above, so for Cherry (index 1) the name 7 comes up
			// half the time and each of the three higher names one sixth of the time.
			if (nowindex == 0)
			{
				rdm = Random.Range(1, AllName.Length);
			}
			else if (nowindex == AllName.Length - 1)
			{
				rdm = Random.Range(0, AllName.Length - 1);
			}
			else
			{
				if (Random.Range(0, 200) % 2 == 0)
				{
					rdm = Random.Range(0, nowindex);
				}
				else
				{
					rdm = Random.Range(nowindex + 1, AllName.Length);
				}
			}
			return AllName[rdm];
		}
	}
	/// <summary>
	/// Lights big bulb i and the small bulbs i and i + 1; i must lie within 0 to 18 to stay inside
	/// BigLight.
	/// </summary>
	private void LightBig(int i)
	{
		BigLight[i].SetActive(true);
		SmallLight[i].SetActive(true);
		SmallLight[i + 1].SetActive(true);
	}
	/// <summary>
	/// Stops the chase and lights every bulb; nothing in this class sets LightRound back to true.
	/// </summary>
	private void AllLight()
	{
		LightRound = false;
		foreach (GameObject go in BigLight)
		{
			go.SetActive(true);
		}
		foreach (GameObject go in SmallLight)
		{
			go.SetActive(true);
		}
	}

	public void OnClick(int i)
	{
		switch (i)
		{
			case 0://开关开
				AllLight();
				Popup.SetActive(true);
				break;
			case 1://开关关
				AllLight();
				Popup.SetActive(false);
				break;
			case 2://这里继续游戏
                if (PlayRecord.CurrentMode == MODE.CLASSIC)
                {
                    Application.LoadLevel("MainGame");
                }
                else
                {
                    Application.LoadLevel("EgyptGame");
                }
				break;
			case 3://拉下摇杆
				// A spin needs at least one credit and costs exactly one; the button stays
				// disabled until CheckResult re-enables it.
				if (Credits <= 0)
					return;

				AllLight();
				AddCoin = 1;
				Credits -= AddCoin;
				btn_spin.image.sprite = spin_on;
				btn_spin.interactable = false;
				coin.text = AddCoin.ToString();
				credits.text = Credits.ToString();

				// Random.Range with floats includes its maximum, so RdmSpin runs from 0 to 100 and
				// every value finds an entry, since the last threshold is 100.
				RdmSpin = (int)(Random.Range(0.0f, 10000.0f) / 100);
				foreach (var item in dic_bonus)
				{
					if (RdmSpin <= item.Value)
					{
						SpinBonus = item.Key;
						break;
					}
				}
				if (GameDataManager.gameData.EnterSlotCount == 1)
				{
					SpinBonus = Bonus.B_50;
				}

				// Only the cherry-line outcomes use a breaking reel; the other outcomes leave
				// RdmBlank at its previous value and ignore it.
				if (SpinBonus == Bonus.B_3 || SpinBonus == Bonus.B_8)
				{
					RdmBlank = Random.Range(0, 3);
				}
				RunRoll = true;
				// A fresh stop array lets ShowRoll fire once per reel again for this spin.
				stop = new bool[3];
				for (int j = 0; j < 3; j++)
				{
					Col1[j].transform.localPosition = new Vector3(Col1[j].transform.localPosition.x, OriginPos[j], Col1[j].transform.localPosition.z);
					Col2[j].transform.localPosition = new Vector3(Col2[j].transform.localPosition.x, OriginPos[j], Col2[j].transform.localPosition.z);
					Col3[j].transform.localPosition = new Vector3(Col3[j].transform.localPosition.x, OriginPos[j], Col3[j].transform.localPosition.z);
				}
				RollTimer = 0.0f;
				if (GameDataManager.gameData.isSound)
				{
					audio_bg.Stop();
					audio_spin.Play();
				}
				break;
			case 4://显示Broke
				// Stores the remaining credits back as slot points, the inverse of Start, so 0
				// credits left saves 0; WinCount is paid as coins and reported to CheckAchieve(10,
				// ...).
				GameDataManager.gameData.GetSlotCount = Credits * 10;
				GameDataManager.Init.ChangeCoin(WinCount, "normal");
				GameDataManager.Init.CheckAchieve(10, WinCount);
				Broke.SetActive(true);
				break;
		}
	}
}
