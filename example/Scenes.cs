/*
 * Builds each scene and prefab of the game in code. Register maps every scene name to a builder
 * with no argument, and every prefab path to a builder that gets the root object to fill. Each
 * builder creates named GameObjects, adds the game's scripts and wires their fields through the
 * helpers Place, Panel, Child and Camera3D. Fill is the shared last step on a script: it gives its
 * empty art fields assets loaded from Blank/ by field name.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the game's scenes and prefabs hold, for the engine stand-in: each setup builds only the
/// objects that carry the game's scripts or that an inspector would fill, gives those inspector
/// fields blank placeholders, and adds the components in a working order (Start runs in that
/// order, and a hidden object can't be found). Everything else the scripts look up by name is
/// made by the engine stand-in as a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// FavScene takes four prizes per name (index i / 4 for i 0 to 35), so nine names make 36
    /// prizes. The first three names, Gift, Key and HourGlass, land on the middle shelf.
    /// </summary>
    public static readonly string[] PrizeNames = { "Gift", "Key", "HourGlass", "Clock", "Apple", "Diamond", "Spring", "Crown", "Chest" };

    public static void Register()
    {
        Host.RegisterScene("MainMenu", MainMenu);
        // Both boards share one builder; the flag picks the board script, the slider and the
        // slider's depth.
        Host.RegisterScene("MainGame", () => Board(false));
        Host.RegisterScene("EgyptGame", () => Board(true));
        Host.RegisterScene("FavScene", FavScene);
        // Both favourite scenes are laid out identically.
        Host.RegisterScene("EgyptFavScene", FavScene);
        Host.RegisterScene("Slot", SlotScene);
        Host.RegisterScene("MiniGame", MiniGameScene);
        Host.RegisterPrefab("ADC_msg", root => root.AddComponent<ADCMsgBoxScript>());
        Host.RegisterPrefab("Prefabs/UI/go_Achieved", root => root.AddComponent<Achieved>());
        Host.RegisterPrefab("Prefabs/UI/AchieveItem", root =>
        {
            // The AudioSource is on the root before AchieveItem is added beside it.
            root.AddComponent<AudioSource>();
            Fill(root.AddComponent<AchieveItem>());
        });
        Host.RegisterPrefab("Prefabs/UI/Achieve", AchievePanel);
        Host.RegisterPrefab("Prefabs/UI/Fb_NativeFull", NativeFull);
    }

    /// <summary>
    /// The persistent ad objects that a first scene would hold.
    /// </summary>
    public static void Persistent()
    {
        // The three ad scripts share one object named "ADController".
        GameObject ads = new GameObject("ADController");
        ads.AddComponent<ADController>();
        ads.AddComponent<Vungle>();
        ads.AddComponent<UnityAdHelper>();
    }

    static void MainMenu()
    {
        new GameObject("Menu").AddComponent<ChooseScene>();
        new GameObject("Option").AddComponent<MainOption>();
        // The menu's DailyQuest panel has only txt_Target, unlike the board's, which has six
        // children.
        Panel("DailyQuest", "txt_Target").AddComponent<Quest>();
    }

    static void Board(bool egypt)
    {
        // The panels that the board's scripts open, with the texts and marks they show.
        GameObject quest = Panel("DailyQuest", "txt_Target", "txt_Reward2", "bg_wellcome_first", "bg_wellcome", "ico_done1");
        Panel("QuestOption", "QuestText", "ico_done");
        Panel("Broke", "BrokeTime", "lb_offlineCoin");
        Panel("CDLayer", "CDTime", "Money", "NeedCoin", "CDIcon");
        Panel("Pause", "btn_sound", "btn_soundoff");
        // The camera looks straight down over the drop zone, one world unit a pixel: the mouse at
        // (240 + x, 400 + z - 35) is over the board point (x, z).
        GameObject camera = Camera3D(new Vector3(0, 100, 35), Quaternion.Euler(90, 0, 0));
        // These scripts sit on "Main Camera", the object FyberManager finds by name to send
        // CheckFyberEffect.
        camera.AddComponent<InitCoins>();
        if (egypt)
        {
            EgyptMain main = camera.AddComponent<EgyptMain>();
            // StarTexture gets 2 textures and t_Rate 5; any other art array gets 1.
            Fill(main, ("StarTexture", 2), ("t_Rate", 5));
            // The board script holds the same panel object built above, not a copy.
            main.DailyQuest = quest;
        }
        else
        {
            RefreshCoin main = camera.AddComponent<RefreshCoin>();
            Fill(main, ("StarTexture", 2), ("t_Rate", 5));
            main.DailyQuest = quest;
        }
        camera.AddComponent<Pause>();
        camera.AddComponent<CoinCreator>();

        // The pusher faces the front and starts at its back stop.
        GameObject slider = Place(egypt ? "EgyptSlider" : "Slider", new Vector3(0, 2, egypt ? 95.6f : 76));
        // A 180° turn about the vertical axis.
        slider.transform.rotation = Quaternion.Euler(0, 180, 0);
        if (egypt)
        {
            slider.AddComponent<EgyptSlider>();
        }
        else
        {
            slider.AddComponent<SliderMove>();
        }
        GameObject collector = new GameObject("Collector");
        collector.AddComponent<AudioSource>();
        // Fill runs after AddComponent, because it reads the script's fields.
        Fill(collector.AddComponent<CollectCoin>());
        foreach (string side in new[] { "MissLeft", "MissRight" })
        {
            GameObject miss = new GameObject(side);
            miss.AddComponent<AudioSource>();
            Fill(miss.AddComponent<MissCoins>());
        }
        GameObject slot = Place("SlotMove", new Vector3(0, 0, 45));
        slot.AddComponent<SlotMove>();
        // Child keeps the local position at the origin, so SlotCube sits at the parent's (0, 0,
        // 45).
        Child(slot, "SlotCube").AddComponent<SlotCube>();
        // The collider spans x and z from -500 to 500, one unit thick, centred on the origin.
        Place("Board", new Vector3(0, 0, 0)).AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
        new GameObject("Shop").AddComponent<Shop>();

        ADScript ad = new GameObject("btn_video").AddComponent<ADScript>();
        // ADC_msg is the prefab registered in Register.
        ad.Go_MsgBox = Resources.Load<GameObject>("ADC_msg");
        ad.SpecialEffectControl = Resources.Load<GameObject>("Prefabs/UI/go_ADEffect");
        ad.shine = new GameObject("shine");
        ad.time = new GameObject("time").AddComponent<Text>();

        AdaptiveHelper ui = new GameObject("UI").AddComponent<AdaptiveHelper>();
        // The chained assignment sets all three flags to true.
        ui.IsSetSize = ui.IsSetPosition = ui.IsSetScale = true;
    }

    static void FavScene()
    {
        // One world unit a pixel: the camera at a shelf's centre sees it around (240, 400).
        Panel("Popup", "Button_price", "Button_use", "kind", "kind1", "kind2", "Text_title", "Text_intro", "price", "Text_func", "lb_addchar", "lb_count");
        Panel("Alterpopup", "AlterMessage");
        // With no rotation the camera looks along +z at the shelf plane z = 0, from x = 170, the
        // middle shelf's x.
        GameObject camera = Camera3D(new Vector3(170, 174, -210), Quaternion.identity);
        float[] shelves = { 22, 170, 320 };
        Transform[] targets = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            targets[i] = Place("Target" + i, new Vector3(shelves[i], 174, 0)).transform;
        }
        SlerpLookAt look = camera.AddComponent<SlerpLookAt>();
        // The view starts on the middle shelf.
        look.target = targets[1];
        camera.AddComponent<FavCamera>().TargetCube = targets;
        // tNums gets 10 textures.
        Fill(camera.AddComponent<Fav>(), ("tNums", 10));
        camera.AddComponent<BuffManager>();

        // Twelve prizes a shelf, four across and three high, 40 apart: the middle shelf holds the
        // first twelve, so Gift1 is at (180, 460) on the screen and Key1 at (180, 400).
        for (int i = 0; i < 36; i++)
        {
            // For i = 5 the name is PrizeNames[1] + 2, "Key2". Its shelf is index 1 (x 170),
            // column 1 and row 1, so it goes to (170 - 60 + 40, 234 - 60, 0) = (150, 174, 0).
            string name = PrizeNames[i / 4] + (i % 4 + 1);
            // Blocks of twelve go to the middle shelf, then the left (22), then the right (320).
            int shelf = new[] { 1, 0, 2 }[i / 12];
            int column = i % 12 % 4, row = i % 12 / 4;
            GameObject go = Place("go_" + name, new Vector3(shelves[shelf] - 60 + column * 40, 234 - row * 60, 0));
            GameObject box = new GameObject(name);
            // The collider and the prize name are on the child, so a ray hits the object named
            // after the prize, and its parent is "go_" plus that name.
            box.transform.SetParent(go.transform, false);
            box.AddComponent<BoxCollider>().size = new Vector3(30, 30, 30);
        }
        // At y 60 this sits below the lowest prize row, which is at 234 - 2 * 60 = 114.
        Place("qian", new Vector3(170, 60, 0)).AddComponent<BoxCollider>().size = new Vector3(30, 30, 30);
    }

    static void SlotScene()
    {
        Slot slot = new GameObject("Slot").AddComponent<Slot>();
        // Five reel texture arrays, three textures each.
        Fill(slot, ("Tex7", 3), ("TexCherry", 3), ("TexBluebar", 3), ("TexGreenbar", 3), ("TexWild", 3));
        slot.audio_bg = new GameObject("audio_bg").AddComponent<AudioSource>();
        slot.audio_spin = new GameObject("audio_spin").AddComponent<AudioSource>();
    }

    static void MiniGameScene()
    {
        GameObject go = new GameObject("MiniGame");
        go.AddComponent<AudioSource>();
        MiniGame game = go.AddComponent<MiniGame>();
        // tIcon gets 2 textures and tCard 3.
        Fill(game, ("tIcon", 2), ("tCard", 3));
        game.fallingcoin = Resources.Load<GameObject>("Prefabs/UI/fallingcoin");
        go.AddComponent<BuffManager>();
        new GameObject("Shop").AddComponent<Shop>();
    }

    static void AchievePanel(GameObject root)
    {
        root.AddComponent<AchieveScript>();
        // When its ad loads, AchieveScript moves the rows by minus this height, so each row shifts
        // by -150.
        GameObject go = Child(root, "native");
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(440, 150);
        ADFbNative native = go.AddComponent<ADFbNative>();
        native.Type = NativeRequestType.Achieve;
        // The "ad" child is hidden and "fallback" shown when the native request fails.
        native.HideObjectIfError = new[] { Child(go, "ad").transform };
        native.ShowObjectIfError = new[] { Child(go, "fallback").transform };
        native.title = Child(go, "title").AddComponent<Text>();
        native.body = Child(go, "body").AddComponent<Text>();
        native.callToAction = Child(go, "callToAction").AddComponent<Text>();
        native.callToActionButton = Child(go, "btn_action").AddComponent<Button>();
        Child(go, "AdChoices").AddComponent<AdChoices>().rect_Pos_Offest = new Vector2(10, 10);
    }

    static void NativeFull(GameObject root)
    {
        // NativeAdScript's fields are wired before ADFbNativeFull is added to the same root.
        NativeAdScript ad = root.AddComponent<NativeAdScript>();
        ad.title = Child(root, "title").AddComponent<Text>();
        ad.socialContext = Child(root, "socialContext").AddComponent<Text>();
        ad.callToAction = Child(root, "callToAction").AddComponent<Text>();
        ad.TipText = Child(root, "TipText").AddComponent<Text>();
        ad.iconImage = Child(root, "icon").AddComponent<Image>();
        ad.coverImage = Child(root, "cover").AddComponent<Image>();
        ad.actionButton = Child(root, "btn_action").AddComponent<Button>();
        root.AddComponent<ADFbNativeFull>();
    }

    static GameObject Camera3D(Vector3 position, Quaternion rotation)
    {
        GameObject camera = Place("Main Camera", position);
        // The tag makes this the camera that Camera.main returns.
        camera.tag = "MainCamera";
        camera.transform.rotation = rotation;
        // Half the screen height as orthographic size makes the view Screen.height world units
        // tall, one unit per pixel.
        camera.AddComponent<Camera>().orthographicSize = Screen.height / 2f;
        camera.AddComponent<AudioSource>();
        return camera;
    }

    static GameObject Place(string name, Vector3 position)
    {
        GameObject go = new GameObject(name);
        // A new object has no parent, so this is its world position.
        go.transform.position = position;
        return go;
    }

    static GameObject Panel(string name, params string[] children)
    {
        // Each named child is a direct child at the panel's own position, and the panel sits at
        // the origin.
        GameObject panel = new GameObject(name);
        foreach (string child in children)
        {
            Child(panel, child);
        }
        return panel;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the local transform, so a new child sits exactly on its parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// Gives a script's empty art fields (clips, sprites, textures, materials and their arrays)
    /// blank placeholders, arrays as long as the code indexes them (1 unless given).
    /// </summary>
    static void Fill(MonoBehaviour script, params (string field, int length)[] lengths)
    {
        // Only public instance fields are seen; private serialized fields stay empty.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            // A field that is already set, or whose type or element type is not one of the four
            // art types, is left untouched.
            if (field.GetValue(script) != null || !(typeof(AudioClip) == type || typeof(Sprite) == type || typeof(Texture2D) == type || typeof(Material) == type))
            {
                continue;
            }
            if (!field.FieldType.IsArray)
            {
                // A single field loads "Blank/" plus the field name.
                field.SetValue(script, Resources.Load("Blank/" + field.Name, type));
                continue;
            }
            // With no matching entry, Array.Find returns the default tuple with length 0, and
            // Math.Max raises that to 1.
            int length = Array.Find(lengths, l => l.field == field.Name).length;
            Array array = Array.CreateInstance(type, Math.Max(length, 1));
            for (int i = 0; i < array.Length; i++)
            {
                // Elements load "Blank/" plus name plus index. For ("StarTexture", 2) that is
                // Blank/StarTexture0 and Blank/StarTexture1.
                array.SetValue(Resources.Load("Blank/" + field.Name + i, type), i);
            }
            field.SetValue(script, array);
        }
    }
}
