/*
 * Builds the game's scene in code before the engine wakes its scripts. SetScriptOrder fixes which
 * scripts start first, and RegisterPrefabs registers builders for four prefab paths. Build first
 * makes the data assets through DataAssets, which reads the JSON files from streaming assets and
 * passes them through GameDataManager and a Test component. It then makes each root object and
 * fills in the children at the paths the scripts look up, their inspector fields and their On
 * Click listeners. Child reuses any object already at a path, so separate calls on the same path
 * add components to one object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ByteDance.Union;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// The game's scene as the editor held it: the objects at the paths the scripts look up, their
/// components and inspector fields, the buttons' On Click calls, the prefabs, the data assets and the
/// project's script order.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Player passes this name to Engine.Load.
    /// </summary>
    public const string Name = "Main";

    /// <summary>The project settings' script order; scripts not named run at 0.</summary>
    public static void SetScriptOrder()
    {
        // UIManager wakes before the scripts that read UIManager._instance when they wake, and its
        // Start runs after the panels it looks up have registered in theirs.
        Engine.SetOrder(typeof(UIManager), 100);
        // These three start after UIManager at 100 and before the level list at 300.
        foreach (Type type in new[] { typeof(NetConnect), typeof(NotPanel), typeof(LogPanel) }) Engine.SetOrder(type, 200);
        // The level list counts progress after UIManager.Start restored it; the first screen hides it after.
        Engine.SetOrder(typeof(ChoiceLevelPanel), 300);
        // StartGamePanel's Start runs after ChoiceLevelPanel's, so its closing of the level list
        // comes last.
        Engine.SetOrder(typeof(StartGamePanel), 400);
    }

    public static void RegisterPrefabs()
    {
        // Each builder makes an object whose children carry the names the scripts find. Stage, for
        // example, gets TitleText, NumText and LockImage under a root with a Button.
        Resources.Register("Prefab/Stage", () =>
        {
            GameObject stage = Root("Stage", typeof(Button), typeof(Stage));
            Child(stage, "TitleText", typeof(Text));
            Child(stage, "NumText", typeof(Text));
            Child(stage, "LockImage", typeof(Image));
            return stage;
        });
        Resources.Register("Prefab/StageBtn", () =>
        {
            GameObject stageBtn = Root("StageBtn", typeof(Button));
            Child(stageBtn, "Text", typeof(Text));
            return stageBtn;
        });
        Resources.Register("Prefab/Question", () =>
        {
            GameObject question = Root("Question", typeof(Button), typeof(Question));
            Child(question, "TitleText", typeof(Text));
            Child(question, "Conent", typeof(Text));
            Child(question, "LockImage", typeof(Image));
            Child(question, "PrefectImage", typeof(Image));
            return question;
        });
        Resources.Register("Prefab/LogText", () => Root("LogText", typeof(Text)));
    }

    /// <summary>
    /// The data assets, made as the editor made them: the stage config and each chapter file it
    /// names parsed by GameDataManager, and handed to the assets by Test.
    /// </summary>
    static (JsonDataGrounp cn, JsonDataGrounp en, StageDataGrounp stages) DataAssets()
    {
        // The stage config is parsed first, because its stage list gives the file path for each
        // chapter.
        GameDataManager data = GameDataManager.Instance;
        data.UpdateStageNum(Read("StageConfig.json"));
        GameObject holder = Root("Test");
        // The holder stays inactive and is destroyed once both chapter sets are made, since Test
        // is used here only for its StageConfig and JsonData calls.
        holder.SetActive(false);
        Test test = holder.AddComponent<Test>();
        // StageConfig fills this new empty list, which becomes the returned stage asset.
        test.stageConfig = new StageDataGrounp { stageConfig = new List<StageConfigData>() };
        test.StageConfig();
        var assets = new List<JsonDataGrounp>();
        // There are two passes, one per path selector: assets[0] comes from each stage's
        // CnStagePath and assets[1] from its EnStagePath.
        foreach (Func<UseStageData, string> file in new Func<UseStageData, string>[] { s => s.CnStagePath, s => s.EnStagePath })
        {
            // The parsed list is cleared on each pass, so the second set doesn't carry the first
            // set's chapters.
            data.jsonDataList = new List<JsonData>();
            foreach (UseStageData stage in data.stageConfig.stage) data.UpdateData(Read(file(stage)));
            // Each pass gets a new group object, so the two assets are separate instances.
            test.jsonData = new JsonDataGrounp();
            test.JsonData();
            assets.Add(test.jsonData);
        }
        UnityEngine.Object.Destroy(holder);
        return (assets[0], assets[1], test.stageConfig);
    }

    static string Read(string file) => File.ReadAllText(Path.Combine(Application.streamingAssetsPath, file));

    /// <summary>Builds the scene; the engine wakes it afterwards, in script order.</summary>
    public static void Build(string sceneName)
    {
        // The data is made before any object, because the UIManager fields set below take it.
        var (cn, en, stages) = DataAssets();

        // GameManager's IAPManager, Inter and Ads are handed further down to the buy buttons, the
        // offline banner and the wait panels.
        GameObject manager = Root("GameManager", typeof(UIManager), typeof(NativeShare), typeof(Ads), typeof(IAPManager), typeof(Inter));
        UIManager ui = manager.GetComponent<UIManager>();
        ui.jsonDataGrounpCN = cn;
        ui.jsonDataGrounpEN = en;
        ui.stageConfigs = stages;
        Root("PlayButtonAudio", typeof(AudioSource));

        GameObject adManager = Root("AdManager", typeof(AdmobInterface), typeof(Example));
        Example example = adManager.GetComponent<Example>();
        adManager.GetComponent<AdmobInterface>().example = example;
        // Example's information field isn't public, so reflection sets it to the Text made at
        // AdManager/Information.
        typeof(Example).GetField("information", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .SetValue(example, Child(adManager, "Information", typeof(Text)).GetComponent<Text>());

        GameObject start = Root("StartGamePanel", typeof(StartGamePanel));
        Label(start, "TitleText", "title");
        Label(Child(start, "StartBtn", typeof(Button)), "Text", "start");
        Icon(start, "MusicImage", "Texture/play/btn_music_on");

        GameObject choice = Root("ChoiceLevelPanel", typeof(ChoiceLevelPanel));
        Child(choice, "BackBtn", typeof(Button));
        // A Child call with no component types only makes sure the empty holder objects exist
        // along the path.
        Child(choice, "Stage Scroll View/Viewport/Content");
        Child(choice, "RigthtNum/RightNumText", typeof(Text));
        Child(Child(choice, "SectionPanel", typeof(SectionPanel)), "Content");
        Child(Child(choice, "ShowSectionQuestionPanel", typeof(ShowSectionQuestionPanel)), "Content");

        GameObject game = Root("GamePanel", typeof(GamePanel));
        foreach (string button in new[] { "BackBtn", "HintBtn", "QuestionBtn", "ConfigBtn", "LogBtn" }) Child(game, "UI/" + button, typeof(Button));
        GameObject gameImage = Child(game, "UI/GameImageMask/GameImage", typeof(Image), typeof(GameImage));
        Child(gameImage, "RedPoint", typeof(Image));
        // The Text is made first, which creates AnswerBtn as an empty parent. The next call finds
        // that same object and adds the Button to it.
        Child(gameImage, "AnswerBtn/Text", typeof(Text)).GetComponent<Text>().text = "?";
        Child(gameImage, "AnswerBtn", typeof(Button));
        Child(gameImage, "ResultEffect", typeof(Image));

        GameObject question = Root("QuestionPanel", typeof(QuestionPanel));
        Child(question, "bg/ShowTextBG/ShowText/Viewport/Content/QuestionText", typeof(Text), typeof(TextHelp));
        Child(question, "bg/ShowTextBG/TitleText", typeof(Text));
        Child(question, "bg/ShowTextBG/CloseBtn", typeof(Button));

        GameObject hint = Root("HintPanel", typeof(HintPanel));
        Child(hint, "bg/HintBg/ShowTextBG/HintText", typeof(Text));
        Child(hint, "bg/HintBg/ShowTextBG/CloseBtn", typeof(Button));

        GameObject isHint = Root("IsHintPanel", typeof(IsHintPanel));
        // The See button calls IsHintPanel.OnShowAdsBtn directly, and the buy button beside it
        // starts a purchase.
        On(Child(isHint, "bg/IsHintBG/SeeBtn", typeof(Button)), isHint.GetComponent<IsHintPanel>().OnShowAdsBtn);
        Child(isHint, "bg/IsHintBG/CloseBtn", typeof(Button));
        BuyButton(Child(isHint, "bg/IsHintBG/BuyBtn", typeof(Button)), manager.GetComponent<IAPManager>());

        GameObject right = Root("RigthtPanel", typeof(RigthtPanel));
        Label(right, "Text", "right");
        Child(right, "CloseBtn", typeof(Button));
        On(Child(right, "AdBG/CloseBtn", typeof(Button)), right.GetComponent<RigthtPanel>().CloseADS);

        GameObject not = Root("NotPanel", typeof(NotPanel));
        Label(not, "Text", "wrong");
        Child(not, "CloseBtn", typeof(Button));
        On(Child(not, "Ad/CloseBtn", typeof(Button)), not.GetComponent<NotPanel>().CloseADS);

        GameObject wrong = Root("WrongPanel", typeof(WrongPanel));
        Child(wrong, "bg/CloseBtn", typeof(Button));
        Child(wrong, "bg/AnswerBtn", typeof(Button));

        GameObject solve = Root("SolvePanel", typeof(SolvePanel));
        Child(solve, "bg/AnswerText", typeof(Text));
        Child(solve, "bg/AnswerImage", typeof(Image));
        Child(solve, "bg/NextBtn", typeof(Button));

        GameObject stageStart = Root("StageStrart", typeof(StageStrart));
        Child(stageStart, "bg/StageNameText", typeof(Text));
        Child(stageStart, "bg/StageImage", typeof(Image));
        Child(stageStart, "bg/CloseBtn", typeof(Button));

        GameObject config = Root("ConfigPanel", typeof(ConfigPanel));
        ConfigPanel configPanel = config.GetComponent<ConfigPanel>();
        // The bg object is itself a button that calls UIManager.CloseConfig, and the config
        // buttons sit under it at bg/IsConfigBG.
        On(Child(config, "bg", typeof(Button)), ui.CloseConfig);
        Child(config, "bg/IsConfigBG/ShareBtn", typeof(Button));
        configPanel.music = Icon(config, "bg/IsConfigBG/MusicBtn", "Texture/play/btn_music_on");
        // MusicBtn already exists with the Image from the line above, so this call adds the Button
        // to it.
        Child(config, "bg/IsConfigBG/MusicBtn", typeof(Button));
        Child(config, "bg/IsConfigBG/CloseBtn", typeof(Button));
        On(Child(config, "bg/IsConfigBG/CnBtn", typeof(Button)), configPanel.ChangeCn);
        On(Child(config, "bg/IsConfigBG/EnBtn", typeof(Button)), configPanel.ChangeEn);
        On(Child(config, "bg/IsConfigBG/ClickWayBtn", typeof(Button)), configPanel.OnChangeClickWay);
        On(Child(config, "AdBG/CloseBtn", typeof(Button)), configPanel.CloseAds);
        BuyButton(Child(config, "AdBG/BuyBtn", typeof(Button)), manager.GetComponent<IAPManager>());
        Child(config, "BuyBG");
        // The config panel gets the GameImage made under GamePanel, so it works on the picture in
        // the game screen.
        configPanel._GameIamge = gameImage.GetComponent<GameImage>();

        GameObject log = Root("LogPanel", typeof(LogPanel));
        Child(log, "bg/ShowTextBG/CloseBtn", typeof(Button));
        log.GetComponent<LogPanel>().content = Child(log, "bg/ShowTextBG/Content").transform;
        // The log panel creates its entries from the registered LogText prefab under this content
        // transform.
        log.GetComponent<LogPanel>().textPrefab = Resources.Load<GameObject>("Prefab/LogText");
        // The log button made with the game panel's other UI buttons gets a listener that
        // activates the log panel.
        Opens(game, "UI/LogBtn", log);

        GameObject review = Root("ReviewPanel", typeof(ReviewPanel));
        Child(review, "bg/NoThanksBtn", typeof(Button));
        Child(review, "bg/ReviewBtn", typeof(Button));
        GameObject recommend = Root("RcommendPanel", typeof(Image), typeof(RcommendPanel));
        On(Child(recommend, "CloseBtn", typeof(Button)), recommend.GetComponent<RcommendPanel>().Close);
        GameObject ad2 = Root("Ad2Panel", typeof(Ad2Panel));
        Child(ad2, "bg/CloseBtn", typeof(Button));

        // The SDK's example scene: a small panel that loads and shows each kind of Pangle ad.
        GameObject adTest = Root("AdTestPanel");
        // Each pair names a button on the ad test panel and the Example call it makes.
        var calls = new (string, Action<Example>)[]
        {
            ("LoadRewardBtn", e => e.LoadRewardAd()), ("ShowRewardBtn", e => e.ShowRewardAd()),
            ("LoadFullScreenBtn", e => e.LoadFullScreenVideoAd()), ("ShowFullScreenBtn", e => e.ShowFullScreenVideoAd()),
            ("LoadBannerBtn", e => e.LoadNativeNannerAd()), ("ShowBannerBtn", e => e.ShowNativeNannerAd()),
            ("LoadInterstitialBtn", e => e.LoadNativeIntersititialAd()), ("ShowInterstitialBtn", e => e.ShowNativeIntersititialAd()),
            ("DisposeBtn", e => e.DisposeAds()),
        };
        // The call goes through AdmobInterface.instance.example at click time, not through the
        // local example.
        foreach (var (button, call) in calls) On(Child(adTest, button, typeof(Button)), () => call(AdmobInterface.instance.example));
        On(Child(adTest, "CloseBtn", typeof(Button)), () => adTest.SetActive(false));
        // The test panel starts hidden, and the AdTestBtn on the first screen opens it.
        adTest.SetActive(false);
        // Each of these four buttons on the first screen activates its panel.
        foreach (var (button, panel) in new[] { ("ReviewBtn", review), ("RcommendBtn", recommend), ("Ad2Btn", ad2), ("AdTestBtn", adTest) })
            Opens(start, button, panel);

        GameObject startPos = Root("NotNetStart");
        // The two empty markers sit at y 1100 and y 800, and NetConnect receives them as its start
        // and end transforms.
        startPos.transform.localPosition = new Vector3(0, 1100);
        GameObject endPos = Root("NotNetEnd");
        endPos.transform.localPosition = new Vector3(0, 800);
        GameObject notNet = Root("NotNet", typeof(NetConnect));
        Label(notNet, "Text", "nonet");
        notNet.GetComponent<NetConnect>().startPos = startPos.transform;
        notNet.GetComponent<NetConnect>().endPos = endPos.transform;
        // Inter gets the offline banner object.
        manager.GetComponent<Inter>().notNet = notNet;

        GameObject wait = Root("WaitPanel");
        // The spinner's RotateSelf speed is set to -360.
        Child(wait, "Spinner", typeof(Image), typeof(RotateSelf)).GetComponent<RotateSelf>().speed = -360;
        wait.SetActive(false);
        GameObject failed = Root("TextPanel");
        Label(failed, "Text", "fail");
        failed.SetActive(false);
        // Ads and IAPManager share the one wait panel, and Ads alone gets the failure text panel.
        // Both panels start inactive.
        manager.GetComponent<Ads>().waitPanel = wait;
        manager.GetComponent<Ads>().textPanel = failed;
        manager.GetComponent<IAPManager>().waitPanel = wait;
    }

    /// <summary>
    /// A top-level object with the components added in the order given.
    /// </summary>
    static GameObject Root(string name, params Type[] components)
    {
        var go = new GameObject(name);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>The object at a path under a parent, made where missing, with the components given.</summary>
    static GameObject Child(GameObject parent, string path, params Type[] components)
    {
        Transform t = parent.transform;
        // Each path segment is looked up under the current object. A missing one is created and
        // parented with its local transform kept, so a second call with the same path returns the
        // same object.
        foreach (string part in path.Split('/'))
        {
            Transform next = t.Find(part);
            if (next == null)
            {
                next = new GameObject(part).transform;
                next.SetParent(t, false);
            }
            t = next;
        }
        // The components are added on every call, including to an object that already existed.
        foreach (Type type in components) t.gameObject.AddComponent(type);
        return t.gameObject;
    }

    /// <summary>A fixed label: its text is the key that LocalizationText translates.</summary>
    static void Label(GameObject parent, string path, string key)
    {
        GameObject label = Child(parent, path, typeof(Text), typeof(LocalizationText));
        label.GetComponent<Text>().text = key;
    }

    static Image Icon(GameObject parent, string path, string sprite)
    {
        Image image = Child(parent, path, typeof(Image)).GetComponent<Image>();
        // The sprite path is a Resources path without a file extension.
        image.sprite = Resources.Load<Sprite>(sprite);
        return image;
    }

    static void On(GameObject button, Action call) => button.GetComponent<Button>().onClick.AddListener(call);

    /// <summary>
    /// The button is found or made under the parent, and clicking it activates the panel.
    /// </summary>
    static void Opens(GameObject parent, string button, GameObject panel) => On(Child(parent, button, typeof(Button)), () => panel.SetActive(true));

    /// <summary>A buy button for removing ads: the wait panel, then the store, whose answer goes to IAPManager.</summary>
    static void BuyButton(GameObject button, IAPManager iap) => On(button, () =>
    {
        // The wait panel shows first. The store is then asked for the remove_ads product, and
        // IAPManager's success or failure handler receives the answer.
        iap.ShowWaitPanel();
        Store.Purchase("remove_ads", iap.OnPurchaseRemove, iap.OnPurchaseFailed);
    });
}
