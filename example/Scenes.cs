/*
 * The engine's part that scene files would play in Unity: builds TitleScene, MiddleScene,
 * GameScene and the prefabs in code, sets every serialized field and registers them with the
 * stand-in engine. Display fields (images, texts, buttons, plain objects, sprites) are filled by
 * Fill with a child named after the field; references across objects are set by hand.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder follows one order: create objects with Obj, Img, Txt and Btn, attach components,
/// hand cross-object references over with Set, and only then call Fill. Fill skips fields that
/// already hold a value, so only the fields Set left null get generated children. Reversing the
/// order would make Fill create a fresh child that Set then overwrites.
/// </summary>
public static class Scenes
{
    /// <summary>Seconds from the wait gauge's IsDisp to the end of its clip, which calls dispWaitGageAfter.</summary>
    public const float WaitGageClipTime = 0.5f;

    /// <summary>
    /// Register sets both prefabs, and BuildGame and BuildTitleMenu later hand them to
    /// MainSceneController and AchievementController. Register must therefore run before any scene
    /// is built, or those fields receive null.
    /// </summary>
    private static GameObject _kaisekiPrefab;
    private static GameObject _achievementRowPrefab;

    public static void Register()
    {
        // Each of these two prefabs has a builder used twice. The object Host.Prefab returns goes
        // into serialized fields, while RegisterPrefab ties a path under Prefabs/ to the same
        // builder.
        _kaisekiPrefab = Host.Prefab("ObjKaiseki", BuildKaiseki);
        _achievementRowPrefab = Host.Prefab("ObjAchievementRow", BuildAchievementRow);
        Host.RegisterPrefab("Prefabs/ObjKaiseki", BuildKaiseki);
        Host.RegisterPrefab("Prefabs/ObjAchievementReward", BuildAchievementReward);
        // The black-out image is built with a null sprite, so Img leaves it without one.
        Host.RegisterPrefab("Prefabs/ImgTitleBlackOut", () => Img("ImgTitleBlackOut", null).gameObject);
        // Each scene is given as a builder under the name that SceneManager.LoadScene takes, as
        // Boot does with TitleScene.
        Host.RegisterScene("TitleScene", BuildTitle);
        Host.RegisterScene("MiddleScene", BuildMiddle);
        Host.RegisterScene("GameScene", BuildGame);
    }

    /// <summary>Creates ObjGlobalData once, kept across loads, then opens the title.</summary>
    public static void Boot()
    {
        // The Find check keeps a second Boot from adding another ObjGlobalData with a second set
        // of the four managers.
        if (GameObject.Find("ObjGlobalData") == null)
        {
            Host.Build(() =>
            {
                // ObjGlobalData has no parent. These four components are added here and in no
                // other builder in this class.
                GameObject global = Obj("ObjGlobalData", null);
                global.AddComponent<GlobalData>();
                global.AddComponent<AdMobManager>();
                global.AddComponent<UnityAnalyticsManager>();
                global.AddComponent<AudioManager>();
            });
        }
        SceneManager.LoadScene("TitleScene");
        Host.Frame();
    }

    // ---------------------------------------------------------------- Title

    private static void BuildTitle()
    {
        // The title manager and ObjUtil sit at the root, not under Canvas. The canvas components
        // reach them only through the references Set gives them.
        GameObject manager = Obj("ObjTitleManager", null);
        TitleController title = manager.AddComponent<TitleController>();
        manager.AddComponent<TitleDataController>();

        GameObject util = Obj("ObjUtil", null);
        util.AddComponent<CommonUtil>();
        util.AddComponent<ServiceCheckUtil>();
        util.AddComponent<CheckUtil>();

        Obj("AdfurikunMovieRewardUtility", null).AddComponent<AdfurikunMovieRewardUtility>();

        GameObject canvasObj = Obj("Canvas", null);
        Canvas canvas = canvasObj.AddComponent<Canvas>();
        TitleDispController disp = canvasObj.AddComponent<TitleDispController>();

        // The tap object has no Fill call, so its controller gets objTitleMngr and nothing else.
        GameObject tap = Obj("ObjTitleTap", canvasObj);
        Set(tap.AddComponent<TitleTapController>(), "objTitleMngr", manager);
        Obj("ObjContinue", canvasObj).AddComponent<ContinueController>();

        // The wait gauge, gold text and menu are built once, before the Set calls, because disp
        // and title must receive the same instances. Building them inside each call would give
        // each controller its own copy.
        GameObject waitGage = BuildWaitGage(canvasObj);
        TextMeshProUGUI gold = Txt("TxtCurrentGold", canvasObj);
        GameObject menu = BuildTitleMenu(canvasObj, manager, gold);

        // This single ImgAdMovieComp is shared by disp and title.
        Image adMovieComp = Img("ImgAdMovieComp", canvasObj, "ImgAdMovieComp");
        Set(disp, "pnlMenu", menu, "objUtil", util, "imgAdMovieComp", adMovieComp, "txtCurrentGold", gold);
        // PnlAlert starts inactive. The named Fill creates just those four children under it, and
        // the closing Fill(disp, canvasObj) later finds them set and skips them.
        GameObject alert = Obj("PnlAlert", canvasObj, false);
        Set(disp, "pnlAlert", alert);
        Fill(disp, alert, "txtAlert", "objAlertButtonA", "objAlertButtonB", "imgReviewAnnounce");
        GameObject settei = Obj("ObjSetteiStatus", canvasObj);
        Set(disp, "objSetteiStatus", settei);
        // The six closed images of the settei status are placed under ObjSetteiStatus, not under
        // Canvas.
        Fill(disp, settei, "imgSetteiClose1", "imgSetteiClose2", "imgSetteiClose3", "imgSetteiClose4", "imgSetteiClose5", "imgSetteiClose6");
        // This last Fill puts every other empty display field of disp directly under Canvas.
        Fill(disp, canvasObj);

        Set(title, "canvas", canvas, "objUtil", util, "objWaitGage", waitGage, "pnlMenu", menu, "imgAdMovieComp", adMovieComp);
        // Fill never looks up existing children. Any of title's fields still empty therefore get
        // new children of their own under Canvas, even where disp already has a child of the same
        // name.
        Fill(title, canvasObj);

        // PnlPleaseReview starts inactive, and its controller's display children are created under
        // it.
        GameObject review = Obj("PnlPleaseReview", canvasObj, false);
        Fill(review.AddComponent<PleaseReviewController>(), review);
    }

    /// <summary>
    /// The shop, achievement and history panels hang under PnlMenu and reach MenuController as
    /// plain objects. The shop receives both the title's gold text and its own TxtShopCurrentGold.
    /// </summary>
    private static GameObject BuildTitleMenu(GameObject canvasObj, GameObject manager, TextMeshProUGUI gold)
    {
        GameObject menu = Obj("PnlMenu", canvasObj);
        MenuController menuCtrl = menu.AddComponent<MenuController>();

        GameObject shopObj = Obj("PnlServiceShop", menu);
        ServiceShopController shop = shopObj.AddComponent<ServiceShopController>();
        // The four services are parallel arrays built by Range(1, 4). Index 0 holds BtnService1,
        // TxtServiceNm1, TxtServicePrice1 and ImgSoldOut1, and so on up to index 3. Every sold-out
        // image loads the same SoldOut sprite.
        Set(shop, "objTitleMngr", manager, "canvas", canvasObj, "pnlMenu", menu, "txtTitleCurrentGold", gold,
            "txtCurrentGold", Txt("TxtShopCurrentGold", shopObj),
            "btnService", Enumerable.Range(1, 4).Select(i => Btn("BtnService" + i, shopObj)).ToArray(),
            "txtServiceNm", Enumerable.Range(1, 4).Select(i => Txt("TxtServiceNm" + i, shopObj)).ToArray(),
            "txtServicePrice", Enumerable.Range(1, 4).Select(i => Txt("TxtServicePrice" + i, shopObj)).ToArray(),
            "imgSoldOut", Enumerable.Range(1, 4).Select(i => Img("ImgSoldOut" + i, shopObj, "SoldOut")).ToArray());
        // Arrays are not among the types Fill builds, so this Fill only reaches the shop's
        // single-object fields left null.
        Fill(shop, shopObj);

        GameObject achievementObj = Obj("PnlAchievement", menu);
        AchievementController achievement = achievementObj.AddComponent<AchievementController>();
        GameObject content = Obj("ScrollViewContent", achievementObj);
        // The achievement arrays start empty rather than null. The row prefab carries the two
        // texts TxtAchievementNm and TxtCompDt.
        Set(achievement, "pnlMenu", menu, "scrollViewContent", content, "objAchievementPrfb", _achievementRowPrefab,
            "objAchievement", new GameObject[0], "txtAchievementNm", new TextMeshProUGUI[0], "txtAchievementCompDt", new TextMeshProUGUI[0]);
        Fill(achievement, achievementObj);

        GameObject historyObj = Obj("PnlHistory", menu);
        HistoryController history = historyObj.AddComponent<HistoryController>();
        Set(history, "pnlMenu", menu);
        Fill(history, historyObj);

        Set(menuCtrl, "serviceShop", shopObj, "achievement", achievementObj, "history", historyObj);
        return menu;
    }

    private static GameObject BuildWaitGage(GameObject parent)
    {
        // The gauge starts inactive and is built separately for each scene that uses it, title and
        // game. Animator is not a type Fill builds, so it must be set here.
        GameObject gage = Obj("ObjWaitGage", parent, false);
        WaitGageController ctrl = gage.AddComponent<WaitGageController>();
        Animator animator = gage.AddComponent<Animator>();
        animator.AddEvent("IsDisp", true, WaitGageClipTime, "dispWaitGageAfter");
        Set(ctrl, "animator", animator);
        Fill(ctrl, gage);
        return gage;
    }

    private static GameObject BuildKaiseki()
    {
        GameObject kaiseki = Obj("ObjKaiseki", null);
        KaisekiController ctrl = kaiseki.AddComponent<KaisekiController>();
        // The sprites are loaded from Images/Kaiseki in this order: index 0 is KaisekiClosed, then
        // KaisekiPage1 to KaisekiPage5 at indices 1 to 5.
        Set(ctrl, "_kaisekiSprite", new[] { "Closed", "Page1", "Page2", "Page3", "Page4", "Page5" }
            .Select(n => Resources.Load<Sprite>("Images/Kaiseki/Kaiseki" + n)).ToArray());
        Fill(ctrl, kaiseki);
        return kaiseki;
    }

    private static GameObject BuildAchievementRow()
    {
        // The row prefab has no controller, only two named texts.
        GameObject row = Obj("ObjAchievementRow", null);
        Txt("TxtAchievementNm", row);
        Txt("TxtCompDt", row);
        return row;
    }

    private static GameObject BuildAchievementReward()
    {
        GameObject reward = Obj("ObjAchievementReward", null);
        AchievementRewardController ctrl = reward.AddComponent<AchievementRewardController>();
        TextMeshProUGUI etc = Txt("TxtAchievementRewardEtc", reward);
        // This is the only text any builder here fills with content; every other text starts
        // empty.
        etc.text = "etc.";
        Set(ctrl, "txtAchievementRewardEtc", etc);
        Fill(ctrl, reward);
        return reward;
    }

    // ---------------------------------------------------------------- Middle

    private static void BuildMiddle()
    {
        GameObject canvas = Obj("Canvas", null);
        // MiddleScene's controller sits on ObjMiddleSceneManager, but its display children go
        // directly under Canvas.
        Fill(Obj("ObjMiddleSceneManager", canvas).AddComponent<MiddleSceneController>(), canvas);
    }

    // ---------------------------------------------------------------- Game

    private static void BuildGame()
    {
        // All five manager components share this object. It is what the fields objGameSceneMngr,
        // objMainManager, objMainMngr and objMainMangaer receive throughout this method.
        GameObject manager = Obj("ObjGameSceneManager", null);
        EffectController effect = manager.AddComponent<EffectController>();
        manager.AddComponent<LocalData>();
        DataController data = manager.AddComponent<DataController>();
        manager.AddComponent<LotTransaction>();
        MainSceneController main = manager.AddComponent<MainSceneController>();

        GameObject util = Obj("ObjUtil", null);
        util.AddComponent<CommonUtil>();
        util.AddComponent<SpriteCache>();
        util.AddComponent<ServiceCheckUtil>();
        Set(util.AddComponent<AchievementCheckUtil>(), "objGameSceneMngr", manager);
        Set(data, "objUtil", util);

        GameObject canvas = Obj("Canvas", null);
        MainDispController mainDisp = canvas.AddComponent<MainDispController>();
        Set(Obj("ObjMainTapManager", canvas).AddComponent<MainTapManager>(), "objMainMngr", manager);

        GameObject pnlMain = Obj("PnlMain", canvas);
        GameObject[] reels = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Because i runs from 0 to 2 and reelNum from 1 to 3, the reels come out as ImgReelL
            // with 1, ImgReelC with 2 and ImgReelR with 3. Each reel's display children sit under
            // that reel.
            reels[i] = Obj("ImgReel" + "LCR"[i], pnlMain);
            ReelController reel = reels[i].AddComponent<ReelController>();
            Set(reel, "objMainManager", manager, "reelNum", i + 1);
            Fill(reel, reels[i]);
        }

        GameObject header = Obj("PnlHeader", canvas);
        DataDispController dataDisp = header.AddComponent<DataDispController>();
        GameObject bellCount = Obj("ObjBellCount", header);
        GameObject suikaCount = Obj("ObjSuikaCount", header);
        Set(dataDisp, "objUtil", util, "objBellCount", bellCount, "objSuikaCount", suikaCount);
        // Each four-place counter names its places by where N sits among the underscores, from
        // imgBellCountN___ on the left to imgBellCount___N on the right. Fill capitalises the
        // first letter, so each child becomes, for example, ImgBellCountN___ under ObjBellCount.
        Fill(dataDisp, bellCount, "imgBellCountN___", "imgBellCount_N__", "imgBellCount__N_", "imgBellCount___N");
        Fill(dataDisp, suikaCount, "imgSuikaCountN___", "imgSuikaCount_N__", "imgSuikaCount__N_", "imgSuikaCount___N");
        // The closing Fill on the header skips the eight place images just created.
        Fill(dataDisp, header);

        GameObject pushObj = Obj("ObjPushButton", canvas);
        // One Button goes both to PushButtonController and, through its GameObject, to
        // MainDispController as btnPush.
        Button pushButton = Btn("BtnPushButton", pushObj, "BtnPushButton");
        Set(pushObj.AddComponent<PushButtonController>(), "objGameSceneMngr", manager, "btnPushButton", pushButton);

        GameObject payOutObj = Obj("ObjPayOut", canvas);
        // Both the pay-out and bonus-count controllers get deleyTime 0.05. The value must be a
        // float for SetValue to accept it.
        Set(payOutObj.AddComponent<PayOutController>(), "objUtil", util, "objMainMangaer", manager, "deleyTime", 0.05f);
        Fill(payOutObj.GetComponent<PayOutController>(), payOutObj);

        GameObject bonusCountObj = Obj("ObjBonusGameCount", canvas);
        Set(bonusCountObj.AddComponent<BonusGameCountController>(), "objUtil", util, "objMainMangaer", manager, "deleyTime", 0.05f);
        Fill(bonusCountObj.GetComponent<BonusGameCountController>(), bonusCountObj);

        BuildEffects(effect, pnlMain);

        Set(mainDisp, "objDataBellCount", bellCount, "objDataSuikaCount", suikaCount, "objPushButton", pushObj,
            "btnPush", pushButton.gameObject);
        Fill(mainDisp, canvas);

        GameObject achievementObj = Obj("ObjAchievement", canvas);
        // CanvasGroup is added by hand here, on the light circle and on the gold base, because
        // Fill never adds one.
        achievementObj.AddComponent<CanvasGroup>();
        AchievementDispController achievement = achievementObj.AddComponent<AchievementDispController>();
        Set(achievement, "objGameSceneMngr", manager, "objUtil", util);
        Fill(achievement, achievementObj);

        // The result panel and the wait gauge must exist before main's Set, which takes both.
        GameObject result = BuildResult(canvas, manager, util);
        GameObject waitGage = BuildWaitGage(canvas);

        // TxtDebug5 is created inline for txtDebug05. Left to Fill, the child would have been
        // named TxtDebug05.
        Set(main, "canvas", canvas, "objUtil", util, "pnlMain", pnlMain, "pnlHeader", header, "pnlResult", result,
            "imgReelL", reels[0], "imgReelC", reels[1], "imgReelR", reels[2], "objPushButton", pushObj,
            "objPayOut", payOutObj, "objBonusGameCount", bonusCountObj, "objAchievement", achievementObj,
            "objWaitGage", waitGage, "objKaisekiPrfb", _kaisekiPrefab, "txtDebug05", Txt("TxtDebug5", canvas));
        // This runs last, so every reference Set just gave main is kept and only main's leftover
        // display fields become children of Canvas.
        Fill(main, canvas);
    }

    private static void BuildEffects(EffectController effect, GameObject pnlMain)
    {
        // Each effect group's images are named in their own Fill so they land under their group.
        // The closing Fill(effect, pnlMain) puts the rest directly under PnlMain.
        GameObject announce = Obj("ObjBonusAnnounce", pnlMain);
        // The light circle starts inactive. Its inner image carries its own Animator and is passed
        // to imgBonusLightCircle as a GameObject.
        GameObject lightCircle = Obj("ObjBonusLightCircle", pnlMain, false);
        lightCircle.AddComponent<CanvasGroup>();
        GameObject circle = Img("ImgBonusLightCircle", lightCircle, "ImgBonusLightCircle").gameObject;
        circle.AddComponent<Animator>();
        GameObject scroll = Obj("ObjScroll", pnlMain);
        scroll.AddComponent<Animator>();
        GameObject compKoyaku = Obj("ObjCompKoyaku", pnlMain);
        Set(effect, "pnlMain", pnlMain, "objBonusAnnounce", announce, "objBonusLightCircle", lightCircle,
            "objScroll", scroll, "objCompKoyaku", compKoyaku, "imgBonusLightCircle", circle);
        Fill(effect, announce, "imgBonusAnnounce", "imgBonusAnnounceEffect");
        Fill(effect, scroll, "imgScrollBackGround", "imgScroll", "imgScrollText");
        Fill(effect, compKoyaku, "imgCompKoyaku1", "imgCompKoyaku2", "imgCompKoyaku3");
        Fill(effect, pnlMain);
    }

    private static GameObject BuildResult(GameObject canvas, GameObject manager, GameObject util)
    {
        GameObject result = Obj("PnlResult", canvas);
        ResultController ctrl = result.AddComponent<ResultController>();
        GameObject levelAnnounce = Obj("ObjLevelAnnounce", result);
        Fill(levelAnnounce.AddComponent<ResultOpenSetteiController>(), levelAnnounce);
        // The gold base gets its Image by hand rather than through Img, so that Image has no
        // sprite.
        GameObject goldBase = Obj("ImgGetGoldBase", result);
        goldBase.AddComponent<Image>();
        goldBase.AddComponent<CanvasGroup>();
        Set(ctrl, "objMainSceneMngr", manager, "objUtil", util, "objLevelAnnounce", levelAnnounce, "imgGetGoldBase", goldBase);
        // Naming the fields sends imgLevelAnnounceNum under ObjLevelAnnounce and txtGetGold under
        // ImgGetGoldBase. The last Fill puts the controller's remaining fields under PnlResult.
        Fill(ctrl, levelAnnounce, "imgLevelAnnounceNum");
        Fill(ctrl, goldBase, "txtGetGold");
        Fill(ctrl, result);
        return result;
    }

    // ---------------------------------------------------------------- helpers

    private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    private static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false the child keeps its local transform. The active flag is
        // applied after parenting, and passing false is how panels start hidden.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    private static Image Img(string name, GameObject parent, string sprite = null)
    {
        Image image = Obj(name, parent).AddComponent<Image>();
        if (sprite != null) image.sprite = Resources.Load<Sprite>("Images/" + sprite);   // the scene's art: a blank placeholder
        return image;
    }

    private static TextMeshProUGUI Txt(string name, GameObject parent) { return Obj(name, parent).AddComponent<TextMeshProUGUI>(); }

    /// <summary>
    /// A button is an Img of the same name with a Button added, so it shows the sprite named after
    /// it.
    /// </summary>
    private static Button Btn(string name, GameObject parent, string sprite = null)
    {
        GameObject go = Img(name, parent, sprite).gameObject;
        return go.AddComponent<Button>();
    }

    /// <summary>Sets fields by name, as the inspector would: Set(c, "a", x, "b", y).</summary>
    private static void Set(Component target, params object[] pairs)
    {
        // Pairs alternate between name and value. An odd count throws IndexOutOfRangeException at
        // the missing value, and a non-string name throws InvalidCastException. A value of the
        // wrong type makes SetValue throw ArgumentException. A field that already holds something
        // is overwritten.
        for (int i = 0; i < pairs.Length; i += 2)
        {
            FieldInfo field = FindField(target.GetType(), (string)pairs[i]);
            field.SetValue(target, pairs[i + 1]);
        }
    }

    private static FieldInfo FindField(Type type, string name)
    {
        // The walk goes from the component's own type up through its base types with DeclaredOnly.
        // This finds private fields declared on a base class, which GetField on the derived type
        // alone would miss.
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new ArgumentException(type.Name + " has no field " + name);
    }

    /// <summary>
    /// Fills the display fields still empty (all, or the named ones) with a child of parent named
    /// after the field; a sprite field gets the placeholder sprite of that name.
    /// </summary>
    private static void Fill(Component target, GameObject parent, params string[] only)
    {
        // The walk stops at MonoBehaviour, so engine-declared fields are never touched. The target
        // must derive from MonoBehaviour, or t reaches null and GetFields throws.
        for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(Flags | BindingFlags.DeclaredOnly))
            {
                // When names are given, other empty fields are left for a later Fill, and a name
                // matching no field is silently ignored.
                if (only.Length > 0 && !only.Contains(f.Name)) continue;
                // Only public fields or fields marked SerializeField are filled.
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                // A field already holding a value is never replaced, so a second Fill on the same
                // component only reaches what the first left empty.
                if (f.GetValue(target) != null) continue;
                // The child name drops leading underscores and capitalises the first letter, so
                // _kaisekiSprite becomes KaisekiSprite and txtAlert becomes TxtAlert.
                string name = char.ToUpper(f.Name.TrimStart('_')[0]) + f.Name.TrimStart('_').Substring(1);
                object value = null;
                // Images, buttons and GameObject fields get a new child that loads the sprite
                // named like it. A GameObject field therefore becomes an Image's object. A Sprite
                // field gets only the loaded sprite, with no child. Any other type, arrays
                // included, stays null.
                if (f.FieldType == typeof(Image)) value = Img(name, parent, name);
                else if (f.FieldType == typeof(TextMeshProUGUI)) value = Txt(name, parent);
                else if (f.FieldType == typeof(Button)) value = Btn(name, parent, name);
                else if (f.FieldType == typeof(GameObject)) value = Img(name, parent, name).gameObject;
                else if (f.FieldType == typeof(Sprite)) value = Resources.Load<Sprite>("Images/" + name);
                if (value != null) f.SetValue(target, value);
            }
    }
}
