/*
 * Runs the prize collection screen: it shows a two-digit count on each prize model, opens a detail
 * popup for a tapped prize, and sells or uses one of that prize from the saved counts. The screen
 * reads either MainGameFav or EgyptFav depending on PlayRecord.CurrentMode, and Egypt keys carry
 * an extra leading "E" that the lookup code adds or strips. FavCamera sends RefreshPopup with the
 * tapped object's name. That call builds CurrentPs through popupLayer, fills the popup and sets
 * the buttons. OnClick then acts on CurrentPs and hands control back to the camera through the
 * ResetCamera message. The static isPopup flag on FavCamera is shared with that class and blocks
 * taps and drags while a popup is open.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Fav : MonoBehaviour
{
    public AudioClip au_zengsongjinbi;
    /// <summary>
    /// Holds everything the popup shows for one prize. OriginName is the name passed to
    /// RefreshPopup, showName is the displayed title, RawName picks the sprite file, price is shown
    /// on the price button and passed to ChangeCoin, and IsCom with ComCount marks Egypt prizes
    /// drawn as two sprites plus a bracketed number.
    /// </summary>
    private class PopupStuff
    {
        public string OriginName = string.Empty;
        public string showName = string.Empty;
        public string Intro = string.Empty;
        public string Func = string.Empty;
        public string RawName = string.Empty;
        public int Count = 0;
        public int price;
        public bool ShowUse;
        public bool IsCom;
        public int ComCount;
    }

    /// <summary>
    /// Popup and AlterPopup are found in Start while still active and then hidden. Later code only
    /// toggles them and never looks them up again.
    /// </summary>
    private GameObject Popup;
    private GameObject AlterPopup;
    private Button btn_use;
    private Button btn_price;

    /// <summary>
    /// Kind1, Kind2, lb_addchar and lb_count are assigned only in Egypt mode and stay null in
    /// Classic mode. RefreshPopup touches them only in its Egypt branch.
    /// </summary>
    private Image Kind;
    private Image Kind1;
    private Image Kind2;
    private Text lb_addchar;
    private Text lb_count;

    private Text txt_price;
    private Text txt_title;
    private Text txt_intro;
    private Text txt_func;
    private Text txt_altermsg;

    /// <summary>
    /// The digit materials for the count labels
    /// </summary>
    public Material[] tNums;

    /// <summary>
    /// The material for puzzle pieces not collected yet
    /// </summary>
    public Material puzzle;

    //Ues for the current popup layer
    private PopupStuff CurrentPs;
    private static Dictionary<string, int> cd;
    private static Dictionary<string, int> ce;
    private static Dictionary<string, int> cf;

    void Start()
    {
        // GameObject.Find returns only active objects, so every lookup in Start runs before Popup
        // and AlterPopup are deactivated at the end.
        Popup = GameObject.Find ("Popup");
        
        GameObject g = GameObject.Find("Button_price");
        btn_price=g.GetComponent<Button>();

        g = GameObject.Find("Button_use"); 
        btn_use = g.GetComponent<Button>();

        g = GameObject.Find ("kind");
        Kind = g.GetComponent<Image> ();

        if (PlayRecord.CurrentMode == MODE.EGYPT)
        {
            // Each Egypt-only object is found first and deactivated second, because Find could not
            // locate it once it is hidden.
            g = GameObject.Find("kind1");
            g.SetActive(false);
            Kind1 = g.GetComponent<Image>();
            
            g = GameObject.Find("kind2");
            g.SetActive(false);
            Kind2 = g.GetComponent<Image>();
        }

        g = GameObject.Find ("AlterMessage");
        txt_altermsg = g.GetComponent<Text> ();
        g = GameObject.Find ("Text_title");
        txt_title = g.GetComponent<Text> ();
        g = GameObject.Find ("Text_intro");
        txt_intro = g.GetComponent<Text> ();
        g = GameObject.Find ("price");
        txt_price = g.GetComponent<Text> ();
        g = GameObject.Find ("Text_func");
        txt_func = g.GetComponent<Text> ();
        if (PlayRecord.CurrentMode == MODE.EGYPT)
        {
            g = GameObject.Find("lb_addchar");
            g.SetActive(false);
            lb_addchar = g.GetComponent<Text>();
            
            g = GameObject.Find("lb_count");
            g.SetActive(false);
            lb_count = g.GetComponent<Text>();
        }
        Popup.SetActive(false);
        AlterPopup = GameObject.Find("Alterpopup");
        AlterPopup.SetActive(false);

        switch (PlayRecord.CurrentMode)
        {
            case MODE.CLASSIC:                
                // Each saved count is drawn on its prize model through ChangeNumber, so every key
                // in the dictionary needs a matching go_ object in the scene.
                foreach (KeyValuePair<string, int> pair in new List<KeyValuePair<string, int>>(PlayRecord.Current.MainGameFav))
                {
                    // Negative saved counts are clamped to zero, in the dictionary and on the
                    // label; a copy is walked so the dictionary can change.
                    if (pair.Value < 0)
                    {
                        PlayRecord.Current.MainGameFav[pair.Key] = 0;
                    }
                    ChangeNumber(pair.Key, Mathf.Max(pair.Value, 0));
                }
                break;

            case MODE.EGYPT:                
                foreach (KeyValuePair<string, int> pair in new List<KeyValuePair<string, int>>(PlayRecord.Current.EgyptFav))
                {
                    if (pair.Value < 0)
                    {
                        PlayRecord.Current.EgyptFav[pair.Key] = 0;
                    }
                    ChangeNumber(pair.Key, Mathf.Max(pair.Value, 0));
                }
                break;
        }

        // Runs after the counters are drawn and greys the jigsaw pieces still at zero.
        RefreshPuzzle();
    }

    void Update()
    {
        // Escape closes the topmost layer first: the message popup, then the detail popup, and
        // only when neither is open does it leave for the current mode's game scene.
        if (Input.GetKeyUp (KeyCode.Escape))
        {
            if (AlterPopup.activeSelf)
            {
                OnClick(5);
            }
            else if (Popup.activeSelf)
            {
                OnClick(0);
            }
            else
            {
                // Leaving the scene is skipped while ADController reports a full-screen ad as
                // active.
                if (ADController.Init.IsFullActive) {
                    return;
                }
                if (PlayRecord.CurrentMode == MODE.CLASSIC)
                {
                    OnClick(2);
                }
                else if (PlayRecord.CurrentMode == MODE.EGYPT)
                {
                    OnClick(3);
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the puzzle. Pieces not collected yet are greyed.
    /// </summary>
    private void RefreshPuzzle()
    {
        // Jigsaw keys Jig0..Jig8 map to scene objects pintu_1..pintu_9, so JigCount must contain
        // all nine keys. This only greys pieces at zero and never restores the normal material on
        // the others.
        for (int i = 0; i < 9; i++)
        {
            if (PlayRecord.Current.JigCount["Jig" + i] == 0)
            {
                GreyPuzzle(i);
            }
        }
    }

    /// <summary>
    /// Greies the puzzle.
    /// </summary>
    /// <param name="index">Index.</param>
    private void GreyPuzzle(int index)
    {
        GameObject g = GameObject.Find("pintu_" + (index + 1));
        g.renderer.material = puzzle;
    }

    /// <summary>
    /// Sets the popup buttons from CurrentPs, so it must run after CurrentPs is assigned. The use
    /// button appears only for usable prizes. When it is visible, the price button moves to x 100
    /// to sit beside it. Otherwise the price button is centered at x 0.
    /// </summary>
    private void RefreshButton()
    {
        if (CurrentPs.ShowUse)
        {
            btn_use.gameObject.SetActive(true);
            if (CurrentPs.Count > 0)
            {
                btn_use.interactable = true;
            }
            else
            {
                btn_use.interactable = false;
            }
            btn_price.transform.localPosition = new Vector3(100f, 21f, 0f);
        }
        else
        {
            btn_use.gameObject.SetActive(false);
            btn_price.transform.localPosition = new Vector3(0f, 21f, 0f);
        }

        // With a count of zero, the price button and any visible use button are disabled, so
        // nothing can be sold or used below zero from the popup.
        if (CurrentPs.Count > 0)
        {
            btn_price.interactable = true;
        }
        else
        {
            btn_price.interactable = false;
        }
    }

    /// <summary>
    /// Handles UI buttons and the Escape key. 0 closes the detail popup, 1 sells one item, 2 and 3
    /// load a scene, 4 uses one item, and 5 closes the message popup. Any other value does nothing.
    /// </summary>
    public void OnClick(int i)
    {
        switch (i)
        {
            // Close Popups
            case 0:
                Popup.SetActive(false);
                // Clears the shared flag so FavCamera accepts taps and drags again. SendMessage
                // reaches ResetCamera on any component of this GameObject, such as FavCamera,
                // which moves the camera back and queues the prize to spin back.
                FavCamera.isPopup = false;
                this.SendMessage("ResetCamera");
                break;

            // For Buy
            case 1:
                // Selling passes the prize's price (8 or 5 from popupLayer) to ChangeCoin.
                // ref_Button then removes one from the saved count and redraws the popup, and the
                // recursive OnClick(0) closes it.
                GameDataManager.Init.CheckAchieve(15, 1);
                GameDataManager.Init.ChangeCoin(CurrentPs.price, "normal");               
                ref_Button();
                if (GameDataManager.gameData.isSound)
                {
                    audio.PlayOneShot(au_zengsongjinbi);
                }
                OnClick(0);
                break;

            // Load Main Menu
            case 2:
                Application.LoadLevel("MainGame");
                break;

            // Load EgyptGame Menu
            case 3:
                Application.LoadLevel("EgyptGame");
                break;

            // For Power
            case 4:
                // An empty ps after the switch means the use succeeded. A non-empty ps is the
                // message shown in AlterPopup. Classic and Egypt display names share each buff.
                string ps = string.Empty;
                switch (CurrentPs.showName)
                {
                    case "Crown":
                    case "Pharaoh":
                        ps = BuffManager.Current.AddBuff(BuffType.Crown);
                        break;

                    case "Key":
                        ps = BuffManager.Current.AddBuff(BuffType.Key);
                        break;

                    case "HourGlass":
                    case "Scepter":
                        ps = BuffManager.Current.AddBuff(BuffType.Hourglass);
                        break;

                    case "Spring":
                    case "Crutch":
                        ps = BuffManager.Current.AddBuff(BuffType.Spring);
                        break;

                    case "Diamond":
                        // The gold shower works as a single flag: while Config.GoldRain is already
                        // set, a second Diamond is refused and not consumed.
                        if (Config.GoldRain)
                        {
                            ps = "It has been used";
                        }
                        else
                        {
                            Config.GoldRain = true;
                        }                        
                        break;

                    case "Apple":
                    case "Eudemon":
                        // Config.Shock above zero counts as a shake already running. Otherwise a
                        // new one starts at 100.
                        if (Config.Shock > 0)
                        {
                            ps = "It has been used";
                        }
                        else
                        {
                            Config.Shock = 100;
                        }
                        break;

                    // Any other name leaves ps empty and so takes the success path below.
                    default:
                        break;                    
                }

                // A successful use consumes one item exactly as selling does, plays the sound when
                // enabled, and closes the popup.
                if (string.IsNullOrEmpty(ps))
                {
                    ref_Button();
                    if (GameDataManager.gameData.isSound)
                    {
                        audio.PlayOneShot(au_zengsongjinbi);
                    }
                    OnClick(0);
                }
                else
                {
                    // On a refused use, only the detail popup is hidden. isPopup stays true, so
                    // the camera stays locked until case 5 closes AlterPopup and resets it.
                    Popup.SetActive(false);
                    txt_altermsg.text = ps;
                    AlterPopup.SetActive(true);
                }
                break;

            case 5:
                AlterPopup.SetActive(false);
                FavCamera.isPopup = false;
                this.SendMessage("ResetCamera");
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Removes one of CurrentPs from the saved counts and redraws the popup with the new number.
    /// Classic keys are the raw object name; Egypt keys are the same name with "E" in front. A
    /// count that would go below zero is held at 0.
    /// </summary>
    private void ref_Button()
    {
        switch (PlayRecord.CurrentMode)
        {
            case MODE.CLASSIC:
                PlayRecord.Current.MainGameFav[CurrentPs.OriginName]--;
                if (PlayRecord.Current.MainGameFav[CurrentPs.OriginName] < 0)
                {
                    PlayRecord.Current.MainGameFav[CurrentPs.OriginName] = 0;
                }
                break;

            case MODE.EGYPT:
                PlayRecord.Current.EgyptFav["E" + CurrentPs.OriginName]--;
                if (PlayRecord.Current.EgyptFav["E" + CurrentPs.OriginName] < 0)
                {
                    PlayRecord.Current.EgyptFav["E" + CurrentPs.OriginName] = 0;
                }
                break;
        }
        // RefreshPopup reactivates Popup. The callers in OnClick therefore close it again right
        // afterwards with OnClick(0).
        RefreshPopup(CurrentPs.OriginName);
    }

    /// <summary>
    /// Draws count as two digits on the prize's label and swaps the prize's material between its
    /// collected and empty look. name is a dictionary key, so in Egypt mode it still carries the
    /// leading "E".
    /// </summary>
    private void ChangeNumber(string name, int count)
    {
        GameObject G, G_t;
        if (PlayRecord.CurrentMode == MODE.CLASSIC)
        {
            G = GameObject.Find(string.Format("go_{0}", name));
            G_t = G.transform.Find(name).gameObject;//box
        }
        else
        {
            // Strips the mode prefix to find the scene object. For example, "EKey1" becomes
            // "Key1", which finds go_Key1 and its child Key1.
            string realName = name.Substring(1, name.Length - 1);
            G = GameObject.Find(string.Format("go_{0}", realName));
            G_t = G.transform.Find(realName).gameObject;//box
        }

        GameObject g_tg = G.transform.Find("biaoqian/W10:Plane052").gameObject;//tens
        GameObject g_ge = G.transform.Find("biaoqian/W10:Plane051").gameObject;//ones

        // tNums is indexed by digit value. A count of 37 gives ones 7 and tens 3, so tNums needs
        // one material for each digit used.
        int ones = count % 10;//ge
        int tens = count / 10;//tens

        g_tg.renderer.material = tNums[tens];
        g_ge.renderer.material = tNums[ones];

        switch (PlayRecord.CurrentMode)
        {
            case MODE.CLASSIC:                
                 if (count > 0)
                 {
                     // The material path is the name minus its last character, lower-cased, then
                     // "_" and that last character. For "Crown2" this loads crown_2, and at zero
                     // it loads crown_n.
                     G_t.renderer.material = Resources.Load<Material>("Textures/Models/Materials/" + name.Substring(0, name.Length - 1).ToLower() + "_" + name.Substring(name.Length - 1, 1));
                 }
                 else
                 {
                     G_t.renderer.material = Resources.Load<Material>("Textures/Models/Materials/" + name.Substring(0, name.Length - 1).ToLower() + "_n");
                 }
                break;

            case MODE.EGYPT:
                if (count > 0)
                {
                    // Here name still has its "E", so "EKey1" loads ekey_1, or ekey_n when the
                    // count is zero.
                    G_t.renderer.material = Resources.Load<Material>("Textures/Models/Materials/" + name.Substring(0, name.Length - 1).ToLower() + "_" + name.Substring(name.Length - 1, 1));
                }
                else
                {
                    G_t.renderer.material = Resources.Load<Material>("Textures/Models/Materials/" + name.Substring(0, name.Length - 1).ToLower() + "_n");
                }
                break;
        }
    }

	/// <summary>
	/// name is the tapped collider's name without any mode prefix. It becomes CurrentPs, which
	/// later OnClick cases act on, so this must run before any sell or use.
	/// </summary>
	public void RefreshPopup(string name)
	{
        CurrentPs = popupLayer(name);
		Popup.SetActive (true);
		txt_price.text = CurrentPs.price.ToString();
		txt_func.text = CurrentPs.Func.ToString();
		txt_intro.text = CurrentPs.Intro.ToString();
		// The title pairs the display name with the saved count, for example "Key  x3".
		txt_title.text=CurrentPs.showName.ToString()+"  x"+CurrentPs.Count;
        switch (PlayRecord.CurrentMode)
        {
            case MODE.CLASSIC:
                Kind.sprite = Resources.Load("Textures/GameplayScreen/prizecollected/" + CurrentPs.RawName, typeof(Sprite)) as Sprite;
                break;

            case MODE.EGYPT:
                // Combined Egypt prizes show the Egypt sprite and the Classic sprite side by side.
                // A bracketed number, for example "[3]" for Key, is shown in place of the single
                // Kind image.
                if (CurrentPs.IsCom)
                {
                    Kind.gameObject.SetActive(false);
                    Kind1.gameObject.SetActive(true);
                    Kind2.gameObject.SetActive(true);
                    lb_addchar.gameObject.SetActive(true);
                    lb_count.gameObject.SetActive(true);
                    
                    Kind1.sprite = Resources.Load("Textures/GameplayScreen/prizecollected_E/" + CurrentPs.RawName, typeof(Sprite)) as Sprite;
                    Kind2.sprite = Resources.Load("Textures/GameplayScreen/prizecollected/" + CurrentPs.RawName, typeof(Sprite)) as Sprite;
                    lb_count.text = string.Format("[{0}]", CurrentPs.ComCount);
                }
                else
                {
                    Kind.gameObject.SetActive(true);
                    Kind1.gameObject.SetActive(false);
                    Kind2.gameObject.SetActive(false);
                    lb_addchar.gameObject.SetActive(false);
                    lb_count.gameObject.SetActive(false);
                    Kind.sprite = Resources.Load("Textures/GameplayScreen/prizecollected_E/" + CurrentPs.RawName, typeof(Sprite)) as Sprite;
                }
                break;
        }
		RefreshButton ();
	}

    /// <summary>
    /// Layers the popup.
    /// </summary>
    /// <returns>The popup.</returns>
    /// <param name="name">Name.</param>
    private PopupStuff popupLayer(string name)
    {
        switch (PlayRecord.CurrentMode)
        {
            case MODE.CLASSIC:
                // Every prize label is redrawn here, not just the tapped one, so changes from
                // ref_Button show on all models.
                foreach (KeyValuePair<string, int> pair in PlayRecord.Current.MainGameFav)
                {
                    ChangeNumber(pair.Key, pair.Value);
                }
                break;

            case MODE.EGYPT:
                foreach (KeyValuePair<string, int> pair in PlayRecord.Current.EgyptFav)
                {
                    ChangeNumber(pair.Key, pair.Value);
                }
                break;
        }

        PopupStuff ps = new PopupStuff();
        ps.OriginName = name;
        ps.showName = name;
        ps.Count = 0;

        // The last character of the name is dropped before matching. For example, "Gift3" gives
        // "Gift", which the Classic branch turns into "Gift Box".
        ps.showName = name.Substring(0, name.Length - 1);

        switch (PlayRecord.CurrentMode)
        {
            case MODE.CLASSIC:
                // Contains checks run in order and the first match wins. Gift, Chest and Clock are
                // sell-only at 8 coins. Every other Classic prize is usable and priced 5.
                if (ps.showName.Contains("Gift"))
                {
                    ps.showName = "Gift Box";
                    ps.ShowUse = false;
                    ps.price = 8;
                }
                else if (ps.showName.Contains("Chest"))
                {
                    ps.showName = "Treasure Box";
                    ps.ShowUse = false;
                    ps.price = 8;
                }
                else if (ps.showName.Contains("Clock"))
                {
                    ps.showName = "Alarm Clock";
                    ps.ShowUse = false;
                    ps.price = 8;
                }
                else
                {
                    ps.ShowUse = true;
                    ps.price = 5;
                }
                break;

            case MODE.EGYPT:
                // Egypt prizes get their own display names, and some are combined items with
                // ComCount. A name matching none of the checks falls to the last branch and
                // becomes Head Tank.
                if (ps.showName.Contains("Gift"))
                {
                    ps.showName = "Caddy";
                    ps.ShowUse = false;
                    ps.price = 8;
                    ps.IsCom = true;
                    ps.ComCount = 3;
                }
                else if (ps.showName.Contains("HourGlass"))
                {
                    ps.showName = "Scepter";
                    ps.ShowUse = true;
                    ps.price = 5;
                }
                else if (ps.showName.Contains("Clock"))
                {
                    ps.showName = "Aladdin's Lamp";
                    ps.ShowUse = false;
                    ps.price = 8;
                }
                else if (ps.showName.Contains("Apple"))
                {
                    ps.showName = "Eudemon";
                    ps.ShowUse = true;
                    ps.price = 5;
                }
                else if (ps.showName.Contains("Spring"))
                {
                    ps.showName = "Crutch";
                    ps.ShowUse = true;
                    ps.price = 5;
                    ps.IsCom = true;
                    ps.ComCount = 4;
                }
                else if (ps.showName.Contains("Crown"))
                {
                    ps.showName = "Pharaoh";
                    ps.ShowUse = true;
                    ps.price = 5;
                }
                else if (ps.showName.Contains("Key"))
                {
                    ps.showName = "Key";
                    ps.ShowUse = true;
                    ps.price = 5;
                    ps.IsCom = true;
                    ps.ComCount = 3;
                }
                else if (ps.showName.Contains("Diamond"))
                {
                    ps.showName = "Diamond";
                    ps.ShowUse = true;
                    ps.price = 5;
                }
                else
                {
                    ps.showName = "Head Tank";
                    ps.ShowUse = false;
                    ps.price = 8;
                    ps.IsCom = true;
                    ps.ComCount = 6;
                }
                break;
        }

        switch (PlayRecord.CurrentMode)
        {
            case MODE.CLASSIC:
                // The dictionary indexer needs the key to exist; for an unknown name the lookup
                // throws before the popup fills. Egypt counts are read under the "E"-prefixed key.
                ps.Count = PlayRecord.Current.MainGameFav[ps.OriginName];
                // Matches on the display name set above. RawName picks the sprite file for
                // RefreshPopup. A display name with no case here leaves Intro, Func and RawName
                // empty.
                switch (ps.showName)
                {
                    case "Treasure Box":
                        ps.Intro = "No Single Use. \nEach of them can exchanged for 8 coins.";
                        ps.RawName = "Chest";
                        ps.Func = "Increase the free coins can be hold. \n6 levels in total.";
                        break;

                    case "Alarm Clock":
                        ps.Intro = "No Single Use.\nEach of them can exchanged for 8 coins.";
                        ps.RawName = "Clock";
                        ps.Func = "Increase the coin loading speed.\n1 Level in total.";
                        break;

                    case "Gift Box":
                        ps.Intro = "No Single Use.\nEach of them can exchanged for 8 coins. ";
                        ps.RawName = "Gift";                        
                        ps.Func = "Decrease the waiting time needed\nfor earning free coins during offline.\n3 Levels in total.";
                        break;

                    case "HourGlass":
                        ps.Intro = "Use the Hourglass when the wall is up\nwill increase the life span of the wall\nby 10 second.";
                        ps.RawName = "HourGlass";                        
                        ps.Func = "Increase the life span of the Coin Wall.\n5 Levels in total.";
                        break;

                    case "Apple":
                        ps.Intro = "Trigger a vibration immediately. \n ";
                        ps.RawName = "Apple";                        
                        ps.Func = "Increase the strength of shaking.\n1 Level in total.";
                        break;

                    case "Key":
                        ps.Intro = "Get gold coins dropped in both sides.\nLast for 20 seconds.\n";
                        ps.RawName = "key";                        
                        ps.Func = "Increase the odds to collect the coins\nfalling off the sides.\n3 Levels in total.";
                        break;

                    case "Spring":
                        ps.Intro = "Get prizes dropped in both sides.\nLast for 20 seconds.";
                        ps.RawName = "Spring";                       
                        ps.Func = "Increase the chance to regain the falling \nprize.\n4 Levels in total.";
                        break;

                    case "Crown":
                        ps.Intro = "Double the experience from silver coins\nand prizes. \nLast for 30 seconds.";
                        ps.RawName = "Crown";
                        ps.Func = "Increase the experience gained from\nSpecial Coins and Prizes.\n1 Level in total.";
                        break;

                    case "Diamond":
                        ps.Intro = "Trigger a gold Coin Shower immediately.\n";
                        ps.RawName = "Diamond";                        
                        ps.Func = "Increase the number of coins during\na Coin Shower.\n2 Levels in total";
                        break;
                }
                break;

            case MODE.EGYPT:
                ps.Count = PlayRecord.Current.EgyptFav["E" + ps.OriginName];
                switch (ps.showName)
                {
                    case "Head Tank":
                        ps.Intro = "No Single Use. \nEach of them can exchanged for 8 coins.";
                        ps.RawName = "Chest";
                        ps.Func = "Increase the free coins can be hold. \n2 Levels limited in this mechine,\n8 levels in total.";
                        break;

                    case "Aladdin's Lamp":
                        ps.Intro = "No Single Use.\nEach of them can exchanged for 8 coins.";
                        ps.RawName = "Clock";
                        ps.Func = "Increase the coin loading speed.\n2 Level in total.";
                        break;

                    case "Caddy":
                        ps.Intro = "No Single Use.\nEach of them can exchanged for 8 coins. ";
                        ps.RawName = "Gift";   
                        ps.Func = "Decrease the waiting time needed\nfor earning free coins during offline.\n2 Levels limited in this mechine, \n5 Levels in total.";
                        break;

                    case "Scepter":
                        ps.Intro = "Use the Hourglass when the wall is up\nwill increase the life span of the wall\nby 10 second.";
                        ps.RawName = "HourGlass";                        
                        ps.Func = "Increase the life span of the Coin Wall.\n8 Levels in total.";
                        break;

                    case "Eudemon":
                        ps.Intro = "Trigger a vibration immediately. \n ";
                        ps.RawName = "Apple";
                        ps.Func = "Increase the strength of shaking.\n1 Level in total.";
                        break;

                    case "Key":
                        ps.Intro = "Get gold coins dropped in both sides.\nLast for 20 seconds.\n";
                        ps.RawName = "key";                        
                        ps.Func = "Increase the odds to collect the coins\nfalling off the sides.\n3 Levels limitied in this mechine, \n6 Levels in total.";
                        break;

                    case "Crutch":
                        ps.Intro = "Get prizes dropped in both sides.\nLast for 20 seconds.";
                        ps.RawName = "Spring";
                        ps.Func = "Increase the chance to regain the falling \nprize.\n3 Levels limited in this mechine, \n7 Levels in total.";
                        break;

                    case "Pharaoh":
                        ps.Intro = "Double the experience from silver coins\nand prizes. \nLast for 30 seconds.";
                        ps.RawName = "Crown";                        
                        ps.Func = "Increase the experience gained from\nSpecial Coins and Prizes.\n2 Level in total.";
                        break;

                    case "Diamond":
                        ps.Intro = "Trigger a gold Coin Shower immediately.\n";
                        ps.RawName = "Diamond";                        
                        ps.Func = "Increase the number of coins during\na Coin Shower.\n3 Levels in total";
                        break;
                }

                break;
        }

        return ps;
    }

}
