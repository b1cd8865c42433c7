// The start's part of Unity: the two scenes, built from the game's own classes and wired as the editor would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DORVONIX;
using KBEngine;
using SG;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static string serverIp = "127.0.0.1";
    /// <summary>
    /// These are copied into KBEMain only when scene 1 is built, so Host.UseServers must set them
    /// before that build; later changes do not reach the running KBEMain.
    /// </summary>
    public static int serverPort = 20013;
    /// <summary>
    /// Two placeholder sprites: Wire and the MainUI switches each get a new list holding both, and
    /// NewButton puts the first on every button's Image.
    /// </summary>
    static readonly Sprite[] blank = { new Sprite { name = "blank0" }, new Sprite { name = "blank1" } };

    public static void Register()
    {
        Engine.RegisterScene(0, Loading);
        Engine.RegisterScene(1, Game);
    }

    /// <summary>Scene 0: the loading screen, the door key and the network clock.</summary>
    static void Loading()
    {
        var canvas = New("LoadCanvas");
        var bar = Wire(New<ProessBar>("ProessBar", canvas));
        bar.total_txt.text = "100";
        bar.current_txt.text = "0";
        // The bar passed as given fills LoadManage's field of that type instead of a new child, so
        // both components share one bar.
        var load = Wire(New<LoadManage>("LoadManage", canvas), bar);
        load.loadState_txt.text = "加载中...";
        load.num_txt.text = "0%";
        // The synchronizer sits on the bar's current text and points at num_txt with the pattern
        // \d+; with num_txt at "0%" the pattern matches "0". Its update event calls
        // synchroFormat4.
        var synchro = bar.current_txt.gameObject.AddComponent<SynchroText>();
        synchro.target2 = load.num_txt;
        synchro.target2_pattern = @"\d+";
        synchro.onupdate.AddPersistentListener(synchro.synchroFormat4);
        // DoorManage is a root object, but its key button sits under LoadCanvas, so the key's path
        // is LoadCanvas/key.
        var door = New<DoorManage>("DoorManage");
        door.key_1_btn = NewButton("key", canvas);
        New<NetWorkTime>("NetWorkTime");
    }

    /// <summary>Scene 1: the game.</summary>
    static void Game()
    {
        var core = New<Core>("Core");
        core.difang = core.gameObject.AddComponent<Difang>();
        core.difang.core = core;
        var canvas = New("Canvas");
        canvas.gameObject.AddComponent<Canvas>();
        var ui = Wire(canvas.gameObject.AddComponent<UIControle>());
        ui.local_txt.text = "位置：首页";
        // Screens is static, so without this a second build of scene 1 would keep the previous
        // build's screens and put them into ui.uiItems.
        Screens.Clear();

        var btns = Wire(New<MainBtns>("MainBtns", canvas));
        var captions = new[] { ("MainUI", btns.main_btn, "首页"), ("bag", btns.bag_btn, "背包"), ("skill", btns.skill_btn, "学习"), ("shop", btns.shop_btn, "商店"), ("mission", btns.mission_btn, "任务"), ("system", btns.system_btn, "系统") };
        foreach (var (_, button, caption) in captions) button.GetComponent<Text>().text = caption;
        // The place in local_txt names the screen shown, as its bottom button does.
        ui.onSwitchUI.AddPersistentListener(() =>
        {
            // Example: when currentUIName is "bag", local becomes the bag button's text, 背包; a
            // name missing from the list leaves local as it was.
            foreach (var (screen, button, _) in captions) if (screen == ui.currentUIName) ui.local = button.GetComponent<Text>().text;
        });
        // Start order: MainBtns listens to the language toggle before OnLanuage sets it; auto play's image switch reacts to a click before MainUI reads it, the boost's after.
        var switches = new[] { NewButton("autoGuaji_btn", null), null };
        var main = New("MainUI", canvas);
        switches[1] = NewButton("doubleSpeed_btn", null);
        main.gameObject.AddComponent<Client>();
        main.gameObject.AddComponent<AutoGuaji>();
        // Reuses the object that already holds Client and AutoGuaji, at x = 0, the middle of the
        // canvas that Host.InView checks.
        var mainUI = Screen<MainUI>("MainUI", canvas, 0, main);
        foreach (var b in switches)
        {
            b.transform.SetParent(mainUI.transform);
            b.gameObject.AddComponent<SwitchIMage>().sprites = blank.ToList();
        }
        mainUI.autoGuaji_btn = switches[0];
        mainUI.doubleSpeed_btn = switches[1];
        var panel = New("difang_object", mainUI.transform);
        mainUI.difang_object = panel.gameObject;
        // Every public Text field of MainUI whose name starts with difang_ becomes a child of the
        // panel. This runs before Wire(mainUI), which skips fields already set and would otherwise
        // put these texts directly under MainUI.
        foreach (var f in typeof(MainUI).GetFields().Where(f => f.Name.StartsWith("difang_") && f.FieldType == typeof(Text)))
            f.SetValue(mainUI, New<Text>(f.Name, panel));
        mainUI.attack_btn = NewButton("attack_btn", panel);
        mainUI.taopao_btn = NewButton("taopao_btn", panel);
        mainUI.textControl = Log("textControl", mainUI.transform);
        // Wire does not make a MsGBox, so one is built here under the canvas and wired on its own;
        // it is hidden once MSGManage exists.
        mainUI.msGBox = Wire(New<MsGBox>("MsGBox", canvas));
        Wire(mainUI);
        // Moves test_btn 10000 to the left, beyond the ±960 that Host.InView accepts, so a click
        // on it reports it out of view.
        mainUI.test_btn.transform.localPosition = new Vector3(-10000, 0, 0);
        Wire(New<AdsManang>("AdsManang", mainUI.transform));

        // The other screens sit at x = 960, the right edge that Host.InView still accepts.
        var bag = Wire(Screen<BagMange>("bag", canvas, 960));
        bag.content = List(bag, "BaiItem", typeof(BaiItem)).content.gameObject;
        List(Wire(Screen<SkillManage>("skill", canvas, 960)), "SkillItem", typeof(SkillItem));
        List(Wire(Screen<ShopManage>("shop", canvas, 960)), "ShopItem", typeof(ShopItem));
        List(Wire(Screen<MissionManage>("mission", canvas, 960)), "MissionItem", typeof(MissionItem));
        var user = Screen<UserManage>("system", canvas, 960);
        var plane = New("loginregistPlane", user.transform);
        user.loginregistPlane = plane.gameObject;
        // UserManage's fields are set by hand before Wire(user) below, so Wire leaves them as they
        // are and only fills the rest.
        user.loginControl = Wire(New<LoginControl>("login", plane));
        user.login_btn = user.loginControl.login_btn;
        user.loginControl.account_input.onValueChanged.AddPersistentListener(v => user.loginControl.on_account_input());
        var create = Wire(New<CreateControl>("regist", plane));
        user.regist_btn = create.regist_btn;
        create.account_input.onValueChanged.AddPersistentListener(v => create.on_account_input());
        var nick = New("nickPlane", user.transform);
        user.nickPlane = nick.gameObject;
        nick.gameObject.SetActive(false);
        user.changNick_input = New<InputField>("changNick_input", nick);
        user.changNick_btn = NewButton("changNick_btn", nick);
        user._adminiManage = Wire(New<AdminiManage>("manage_obj", user.transform));
        // gn_dd is the Dropdown that Wire made with a captionText child, which now shows Core.key.
        user._adminiManage.gn_dd.captionText.text = Core.key;
        user.manage_obj = user._adminiManage.gameObject;
        Wire(user);
        // This runs after Wire(user). Wire does not make scroll views, so scrollPlane is still
        // empty until List stores the view there.
        List(user, "MailItem", typeof(MailItem));
        List(user._adminiManage, "PrintText", typeof(PrintText));
        var lanuage = New<OnLanuage>("OnLanuage", user.transform);
        lanuage.gameObject.AddComponent<Text>().text = "简体";
        lanuage.gameObject.AddComponent<Toggle>().onValueChanged.AddPersistentListener(v => lanuage.onvaluechange());
        List(New<RankManage>("RankManage", user.transform), "RankItem", typeof(RankItem));
        ui.uiItems = Screens.Values.Select(s => s.GetComponent<UIItem>()).ToList();

        var msg = New<MSGManage>("MSGManage", canvas);
        msg.preMSG = Message("preMSG");
        msg.preMSG2 = Message("preMSG2");
        msg.parentTra = msg.transform;
        mainUI.msGBox.gameObject.SetActive(false);

        var test = New<TestServer>("TestServer", canvas);
        // The test buttons hang under test_btn, which sits at x = -10000, so they share its place
        // off the canvas.
        test.btns = New("btns", mainUI.test_btn.transform).gameObject;
        foreach (var name in new[] { "nextLevel", "add", "testbags", "clear" })
        {
            // Each name must be a void instance method of TestServer that takes no parameters;
            // otherwise CreateDelegate throws while the scene is built.
            var method = (Action)Delegate.CreateDelegate(typeof(Action), test, name);
            NewButton(name, test.btns.transform).onClick.AddPersistentListener(() => method());
        }
        mainUI.test_btn.onClick.AddPersistentListener(test.toggle);
        user.test_btn.onClick.AddPersistentListener(test.toggle);

        New<YPAds>("YPAds");
        var kbe = New<KBEMain>("KBEMain");
        kbe.ip = serverIp;
        kbe.port = serverPort;
    }

    static readonly Dictionary<string, Component> Screens = new Dictionary<string, Component>();

    static T Screen<T>(string name, Transform canvas, float x, Transform made = null) where T : Component
    {
        var screen = (made ?? New(name, canvas)).gameObject.AddComponent<T>();
        screen.gameObject.AddComponent<UIItem>();
        screen.transform.localPosition = new Vector3(x, 0, 0);
        Screens[name] = screen;
        return screen;
    }

    /// <summary>Gives a list manager its scroll view (tall enough for all rows) and the row prefab.</summary>
    static LoopScrollRect List(Component owner, string cell, Type cellType)
    {
        var list = New<LoopVerticalScrollRect>("scrollPlane", owner.transform);
        ((RectTransform)list.transform).sizeDelta = new Vector2(100, 100000);
        Wire(list);
        var prefab = New(cell);
        // The cell is wired before Engine.Prefab takes it, so the prefab already holds its child
        // fields.
        Wire(prefab.gameObject.AddComponent(cellType));
        if (cellType == typeof(PrintText)) prefab.gameObject.AddComponent<Text>();
        list.cellPrefab = Engine.Prefab(prefab.gameObject);
        owner.GetType().GetField("scrollPlane").SetValue(owner, list);
        return list;
    }

    static TextControl Log(string name, Transform parent)
    {
        var log = New<TextControl>(name, parent);
        log.scrollbar = New<Scrollbar>("scrollbar", log.transform);
        log.LayoutGroupRect = (RectTransform)New("lines", log.transform);
        // Makes ten lines, all named line, so Host paths address them as textControl/lines/line[0]
        // through line[9].
        log.content_texts = Enumerable.Range(0, 10).Select(i => New<Text>("line", log.LayoutGroupRect)).ToList();
        return log;
    }

    static GameObject Message(string name)
    {
        var root = New(name);
        New<Text>("text", root);
        return Engine.Prefab(root.gameObject);
    }

    /// <summary>Fills each unset public UI field with a child named after the field; sprite lists get two blank sprites.</summary>
    static T Wire<T>(T c, params Component[] given) where T : Component
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            object v = f.GetValue(c);
            // Unity's bool test on o treats destroyed objects as unset. A value that is not a
            // Unity object, such as a List<Sprite>, never counts as set, so a sprite list is
            // refilled on every pass.
            if (v is UnityEngine.Object o && o) continue;
            var t = f.FieldType;
            // The first given component of the field's type is used instead of making one; when no
            // given component matches, the chain below decides.
            object value = given.FirstOrDefault(g => t.IsInstanceOfType(g));
            if (value != null) { }
            else if (t == typeof(List<Sprite>)) value = blank.ToList();
            else if (t == typeof(GameObject)) value = New(f.Name, c.transform).gameObject;
            else if (t == typeof(RectTransform) || t == typeof(Transform)) value = New(f.Name, c.transform);
            else if (t == typeof(Button)) value = NewButton(f.Name, c.transform);
            else if (t == typeof(Dropdown))
            {
                var dd = New<Dropdown>(f.Name, c.transform);
                dd.captionText = New<Text>("captionText", dd.transform);
                value = dd;
            }
            else if (t == typeof(Text) || t == typeof(Image) || t == typeof(InputField) || t == typeof(Scrollbar) || t == typeof(Toggle))
                value = New(f.Name, c.transform).gameObject.AddComponent(t);
            if (value != null) f.SetValue(c, value);
        }
        return c;
    }

    static Button NewButton(string name, Transform parent)
    {
        // Each button carries an Image with the first blank sprite and a Text showing its name, so
        // show prints the name until a caption replaces it.
        var button = New<Button>(name, parent);
        button.gameObject.AddComponent<Image>().sprite = blank[0];
        button.gameObject.AddComponent<Text>().text = name;
        return button;
    }

    static Transform New(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go.transform;
    }

    static T New<T>(string name, Transform parent = null) where T : Component => New(name, parent).gameObject.AddComponent<T>();
}
