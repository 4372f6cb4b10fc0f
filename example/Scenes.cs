using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code what each scene's scripts find or bind, in place of the engine's scene files.
/// Sizes and marker positions are plain numbers on a 1280×720 canvas.
/// </summary>
public static class Scenes
{
    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.localPosition = new Vector2(x, y);
        ((RectTransform)g.transform).sizeDelta = new Vector2(w, h);
        return g;
    }

    static Transform Mark(string name, Transform parent, float x, float y) { return Obj(name, parent, x, y).transform; }

    static Image Img(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        return Obj(name, parent, x, y, w, h).AddComponent<Image>();
    }

    /// <summary>
    /// Sets each empty inspector field of mb (only the named ones, when names are given) to a child
    /// named after the field, under parent or mb itself, with the field's component.
    /// </summary>
    static void Fill(MonoBehaviour mb, Transform parent = null, params string[] only)
    {
        foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(mb) != null) continue;
            if (only.Length > 0 ? Array.IndexOf(only, f.Name) < 0 : f.IsDefined(typeof(HideInInspector)) || f.Name == "LastBrushObj") continue;
            Transform p = parent ?? mb.transform;
            Type t = f.FieldType;
            if (t == typeof(GameObject)) f.SetValue(mb, Obj(f.Name, p));
            else if (t == typeof(Transform) || t == typeof(RectTransform)) f.SetValue(mb, Obj(f.Name, p).transform);
            else if (t == typeof(Sprite)) f.SetValue(mb, Resources.Load<Sprite>(f.Name));
            else if (typeof(Component).IsAssignableFrom(t))
            {
                Component c = Obj(f.Name, p).AddComponent(t);
                if (c is MonoBehaviour m) Fill(m);
                f.SetValue(mb, c);
            }
        }
    }

    static T Kept<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject g = Obj(name, null);
        g.AddComponent<DontDestory>();
        return g.AddComponent<T>();
    }

    // In the engine, a listener saved in the scene.
    static void MenuButton(Transform parent)
    {
        GameObject g = Obj("MenuBtn", parent);
        Button button = g.AddComponent<Button>();
        button.onClick.AddListener(g.AddComponent<ClickBtn>().OpenMenu);
    }

    static Canvas MakeCanvas(string name)
    {
        GameObject g = Obj(name, null, 0, 0, 1280, 720);
        g.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        return g.AddComponent<Canvas>();
    }

    public static void BuildMain()
    {
        Obj("Main", null).AddComponent<Main>();
        Kept<Base>("Base").gameObject.AddComponent<AudioControl>();
        Fill(Kept<PopupScript>("Popup"));
        Fill(Kept<HUDScript>("HUD"));
    }

    public static void BuildHome()
    {
        Transform canvas = MakeCanvas("Canvas").transform;
        Home home = Obj("Home", canvas).AddComponent<Home>();
        Fill(home, null, "StoryBtn", "EndlessBtn", "HelpBtn");
        home.HelpPanel = Obj("HelpPanel", home.transform);
        home.HelpPanel.AddComponent<Button>();

        HandBookScript book = Obj("HandBook", canvas).AddComponent<HandBookScript>();
        Fill(book, null, "HandbookBtn", "HandbookCanvas");
        Fill(book, book.HandbookCanvas.transform, "CloseBtn", "Container");
        HandBookItem item = Engine.Prefab("HandBookItem").AddComponent<HandBookItem>();
        Fill(item, null, "UnlockObj", "LockObj");
        Fill(item, item.UnlockObj.transform, "_img", "_name", "_describe");
        Fill(item, item.LockObj.transform, "_LockImg", "_distanceText");
        book.ItemPrefab = item.gameObject;

        LuckDrawScript shop = Obj("LuckDraw", canvas).AddComponent<LuckDrawScript>();
        Fill(shop, null, "OpenBtn", "Page");
        Fill(shop, shop.Page.transform);
        shop.AddReviveText.text = "+1";
        shop.AddBrushText.text = shop.AddInvText.text = shop.AddConversionText.text = "+05:00";

        GameObject cat = Obj("Cat", canvas);
        cat.AddComponent<Button>();
        Fill(cat.AddComponent<CatNPC>());
        MenuButton(canvas);
    }

    static GameObject Prefab<T>(string name, float w, float h) where T : MapBlock, new()
    {
        GameObject g = Engine.Prefab(name);
        ((RectTransform)g.transform).sizeDelta = new Vector2(w, h);
        g.AddComponent<BoxCollider2D>();
        Fill(g.AddComponent<T>());
        return g;
    }

    static Prop MakeProp(GameObject g, int id)
    {
        g.AddComponent<Image>();
        g.AddComponent<BoxCollider2D>().isTrigger = true;
        Prop prop = g.AddComponent<Prop>();
        prop.DefaultPropID = id;
        prop.Imgs = new List<Sprite> { Resources.Load<Sprite>(Base.DoodlingHeart), Resources.Load<Sprite>(Base.DoodlingStar) };
        return prop;
    }

    static GameObject ObstaclePrefab(string name)
    {
        GameObject g = Prefab<Obstacle>(name, 50, 50);
        g.AddComponent<Image>().sprite = Resources.Load<Sprite>(name);
        return g;
    }

    public static void BuildGame()
    {
        GameObject cam = Obj("MainCamera", null);
        cam.tag = "MainCamera";
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographicSize = 3.6f;
        Canvas canvasComp = MakeCanvas("Canvas");
        Transform canvas = canvasComp.transform;
        Game game = canvas.gameObject.AddComponent<Game>();
        game._Camera = camera;

        game.Bg = Img("Bg", canvas, 0, 0, 2000, 1000);
        ScaleImg scale = game.Bg.gameObject.AddComponent<ScaleImg>();
        scale._Canvas = canvasComp;
        scale.ChildImg = Obj("Paper", game.Bg.transform, 100, 50, 1000, 500);
        game.Map = Obj("Map", canvas);
        game.Mask = Img("Mask", canvas);

        // The road line, the pencil's path and the ball's markers, in the order the intro walks them.
        game.PencilUpPosi = Mark("PencilUpPosi", canvas, -500, 400);
        game.PencilStartPosi = Mark("PencilStartPosi", canvas, -500, 0);
        game.PencilEndPosi = Mark("PencilEndPosi", canvas, 500, 0);
        game.RoleStartPosi = Mark("RoleStartPosi", canvas, -120, 60);
        game.RoleCurrentPosi = Mark("RoleCurrentPosi", canvas, -90, 30);
        game.RoleEndPosi = Mark("RoleEndPosi", canvas, -60, 0);
        game.RevivePosi = (RectTransform)Mark("RevivePosi", canvas, -90, 100);
        game.EraserFontPosi = Mark("EraserFontPosi", canvas, -400, 0);
        game.EraserBehindPosi = Mark("EraserBehindPosi", canvas, -600, 0);
        game.EraserInInvPosi = Mark("EraserInInvPosi", canvas, -640, 0);
        game.EraserUpPosi = Mark("EraserUpPosi", canvas, 0, 100);
        game.EraserDownPosi = Mark("EraserDownPosi", canvas, 0, -40);

        PencilControl pencil = Obj("Pencil", canvas).AddComponent<PencilControl>();
        Fill(pencil);
        game.Pencil = pencil.gameObject;
        game.Eraser = Obj("Eraser", canvas, -540, 30);
        game.Eraser.AddComponent<BoxCollider2D>().isTrigger = true;
        game.Eraser.AddComponent<Eraser>();

        GameObject ball = Obj("Role", canvas, -90, 30, 60, 60);
        ball.tag = "Role";
        ball.AddComponent<Image>().fillAmount = 0;
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>();
        GhostEffect ghost = ball.AddComponent<GhostEffect>();
        ghost.Ghost = ball;
        ghost.IntervalTime = 0.05f;
        ghost.Container = Obj("GhostContainer", canvas);
        ghost.Img = Resources.Load<Sprite>("Role");
        game.role = ball.AddComponent<Role>();
        game.role.RoleInvTimeText = Obj("RoleInvTimeText", canvas).AddComponent<Text>();
        Fill(game.role);

        game.BoundaryImg = Obj("Boundary", game.Map.transform, 0, 0, 20, 720);
        game.BoundaryImg.AddComponent<BoxCollider2D>();
        game.BoundaryImg.AddComponent<Boundary>();
        game.DesktopImg = Img("Desktop", canvas).gameObject;
        game.Flee0Img = Img("Flee0", canvas).gameObject;
        game.Flee1Img = Img("Flee1", canvas).gameObject;
        game._Sprint = Img("Sprint", canvas).gameObject.AddComponent<SprintScript>();
        game.SprintTipText = Obj("SprintTip", canvas);
        game.SprintTipText.AddComponent<Text>().text = "点击屏幕冲刺";
        game._DistanceTextObs = Obj("DistanceTextObs", canvas).AddComponent<DistanceTextObs>();
        game._DistanceTextObs.gameObject.AddComponent<Text>();
        game._DistanceTextObs.gameObject.AddComponent<BoxCollider2D>();

        game.GameUI = Obj("GameUI", canvas);
        MenuButton(game.GameUI.transform);
        Fill(game, game.GameUI.transform, "PauseBtn", "ResetBtn", "HeartImg", "SkinIcon_BrushCapacity", "SkinIcon_Inv", "SkinIcon_Conversion");

        game.MapBlockPrefab = Prefab<MapBlock>("Block", 100, 5);
        game.TrapPrefab = Prefab<Trap>("trap", 100, 100);
        game.TrapPrefab.GetComponent<Trap>().DownBorder.AddComponent<BoxCollider2D>();
        game.Trap1Prefab = Prefab<Trap1>("trap1", 400, 400);
        game.Trap2Prefab = Prefab<Trap2>("trap2", 50, 360);
        game.TrapObsPrefab = Prefab<TrapObs>("trapObs", 60, 60);
        game.TrapObsPrefab.AddComponent<Rigidbody2D>();
        game.ObstaclePrefab = ObstaclePrefab("Obstacle");
        GameObject prop = Engine.Prefab("Prop");
        ((RectTransform)prop.transform).sizeDelta = new Vector2(40, 40);
        MakeProp(prop, -1);
        game.PropPrefab = prop;
        game.AddBrushTextPrefab = Engine.Prefab("AddBrushText");
        game.AddBrushTextPrefab.AddComponent<Text>();
        game.AddBrushTextPrefab.AddComponent<AddBrushText>();
        game.Brush = Engine.Prefab("Brush");
        game.Brush.tag = "Brush";
        game.Brush.AddComponent<Image>();
        game.Brush.AddComponent<BoxCollider2D>();
        game.Brush.AddComponent<Brush>();
        Fill(game);

        ObstacleScript obstacles = Obj("ObstacleScript", canvas).AddComponent<ObstacleScript>();
        Fill(obstacles);
        obstacles.Obs = new List<GameObject>();
        for (int i = 0; i < 30; i++) obstacles.Obs.Add(ObstaclePrefab("Doodling_" + i));

        Obj("CameraCollider", canvas).AddComponent<CameraCollider>();

        PlayerControl control = Obj("DrawPanel", canvas, 0, 0, 1280, 720).AddComponent<PlayerControl>();
        control.PlayerControlUI = Obj("PlayerControlUI", canvas);
        Fill(control, control.PlayerControlUI.transform, "AddSpeedBtn", "ClearLineBtn");
        Fill(control, control.AddSpeedBtn.transform, "AddSpeedBtnMask");
        Fill(control, control.ClearLineBtn.transform, "ClearLineBtnMask");
        control.AddSpeedBtnMask.fillAmount = 0;
        control.ClearLineBtnMask.fillAmount = 0;

        GuideScript guide = Obj("Guide", canvas).AddComponent<GuideScript>();
        guide.AddSpeedBtn = control.AddSpeedBtn.gameObject;
        guide.ClearLineBtn = control.ClearLineBtn.gameObject;
        guide.Guide0StartPosi = Mark("Guide0StartPosi", guide.transform, -100, -50);
        guide.Guide0EndPosi = Mark("Guide0EndPosi", guide.transform, 100, 50);
        Fill(guide);
        guide.Guide2Prop = MakeProp(Obj("Guide2Prop", guide.Guide2.transform, 0, 0, 40, 40), 0);
        guide.Guide3Prop = MakeProp(Obj("Guide3Prop", guide.Guide3.transform, 0, 0, 40, 40), 1);
        guide.Guide2.transform.localPosition = new Vector2(3840, 50);
        guide.Guide3.transform.localPosition = new Vector2(5120, 50);
        guide.Guide2Prop.UnRemove = true;
        guide.Guide3Prop.UnRemove = true;

        OverPage over = Obj("OverPage", canvas).AddComponent<OverPage>();
        Fill(over, null, "SettlePage", "RevivePage");
        Fill(over, over.RevivePage.transform, "ReviveTimeText", "CloseRevive", "ReviveBtn");
        Fill(over, over.SettlePage.transform);

        BookScript book = Obj("Book", canvas).AddComponent<BookScript>();
        Fill(book, game.DesktopImg.transform, "BookBtn", "HomeBtn");
        Fill(book);
    }
}
