/*
 * A star shop panel for timed boosts and revives. Show opens the page and calls Init, which starts
 * a once-per-second countdown for each boost Base does not report as cancelled. Show also
 * refreshes the layouts. Each buy button stores its item key and cost in CurrentEvent and
 * NeedStar, then calls Draw. Draw checks and deducts stars, and DrawResult runs the boost method
 * for that key. Each boost method calls Base, fades in a rising label and starts its countdown if
 * none runs. The item comes from the button pressed, not from chance. Hide cancels every pending
 * Invoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LuckDrawScript : MonoBehaviour
{
    [Header("打开按钮")]
    public Button OpenBtn;

    [Header("关闭按钮")]
    public Button CloseBtn;
    
    [Header("帮助按钮")]
    public Button LuckDrawHelpBtn;
    
    [Header("页面")]
    public GameObject Page;
    
    [Header("列表")]
    public GameObject BottomList;

    [Header("增加复活次数+1文字")]
    public Text AddReviveText;

    [Header("增加能量槽时间+05:00")]
    public Text AddBrushText;

    [Header("增加暴走时间+05:00")]
    public Text AddInvText;

    [Header("增加转换能力+05:00")]
    public Text AddConversionText;

    [Header("按钮容器")]
    public GameObject Container;

    [Header("能量槽那一列")]
    public GameObject List_BuyBrush;

    [Header("暴走模式那一列")]
    public GameObject List_BuyInv;

    [Header("转换能力那一列")]
    public GameObject List_BuyConversion;

    [Header("复活那一列")]
    public GameObject List_BuyRevive;


    [Header("能量槽按钮")]
    public Button BuyBrushBtn;

    [Header("暴走模式按钮")]
    public Button BuyInvBtn;

    [Header("转换能力按钮")]
    public Button BuyConversionBtn;

    [Header("复活次数按钮")]
    public Button BuyReviveBtn;

    //-----------------------------------

    [Header("文本")] public Text LuckDrawText_0;
    public Text LuckDrawText_1;
    public Text LuckDrawText_2;
    public Text LuckDrawText_3;

    [Header("五角星文本")] public Text GameStarText;

    [Header("消耗文本")] public Text NeedStar_ID_0;
    public Text NeedStar_ID_1;
    public Text NeedStar_ID_2;
    public Text NeedStar_ID_3;


    /// <summary>
    /// Star costs. Start writes them into the NeedStar labels, and Draw compares them with Base's
    /// star count.
    /// </summary>
    private const int LuckDraw_ID_0_Star = 15; //锅炉
    private const int LuckDraw_ID_1_Star = 5; //暴走
    private const int LuckDraw_ID_2_Star = 10; //吸力
    private const int LuckDraw_ID_3_Star = 20; //复活
    
    /// <summary>
    /// Item keys used only as case labels in DrawResult's switch, so they must stay const and
    /// distinct.
    /// </summary>
    private const string LuckDraw_ID_0 = "UpdateBrushCapacity"; //锅炉
    private const string LuckDraw_ID_1 = "UpdateInvTime"; //暴走
    private const string LuckDraw_ID_2 = "UpdateConversion"; //吸力
    private const string LuckDraw_ID_3 = "Revive+1"; //复活
    
    /// <summary>
    /// Each click handler sets CurrentEvent and NeedStar together just before Draw, and Draw and
    /// DrawResult read both.
    /// </summary>
    private string CurrentEvent; //记录当前道具
    private int NeedStar; //获取当前道具消耗的五角星
    /// <summary>
    /// Each flag is true while its countdown InvokeRepeating is scheduled. It stops a purchase from
    /// scheduling a second copy that would tick twice a second.
    /// </summary>
    private bool IsAddBrushCapacity;
    private bool IsAddInvTime;
    private bool IsAddConversion;

    void Start()
    {
        // Hide runs first so the page starts closed, which also plays the pop sound once on load.
        Hide();
        OpenBtn.onClick.AddListener(Show);
        CloseBtn.onClick.AddListener(Hide);
        BuyBrushBtn.onClick.AddListener(LuckDraw_ID_0_OnClik);
        BuyInvBtn.onClick.AddListener(LuckDraw_ID_1_OnClik);
        BuyConversionBtn.onClick.AddListener(LuckDraw_ID_2_OnClik);
        BuyReviveBtn.onClick.AddListener(LuckDraw_ID_3_OnClik);
        
        NeedStar_ID_0.text = LuckDraw_ID_0_Star.ToString();
        NeedStar_ID_1.text = LuckDraw_ID_1_Star.ToString();
        NeedStar_ID_2.text = LuckDraw_ID_2_Star.ToString();
        NeedStar_ID_3.text = LuckDraw_ID_3_Star.ToString();

    }


    //------------------------------列表适应宽度---------------------------------
    IEnumerator UpdateLayout(RectTransform rect)
    {
        // A single rebuild may leave a just-activated rect at zero width. So after each end of
        // frame the loop rebuilds again until the width is nonzero, with no upper limit on tries.
        LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
        
        //适应宽度
        yield return new WaitForEndOfFrame();
        
        while (rect.rect.width == 0 )
        {
            Debug.Log(rect.rect.width);
            LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
            yield return new WaitForEndOfFrame();
        }
        
    }
    //-------------------------------------------------------------------------

    private void Show()
    {
        AudioControl.Instance.PlaySound("Sound_pop");
        Page.SetActive(true);
        Init();
        
        //----刷新列表-----

        StartCoroutine(UpdateLayout(BottomList.GetComponent<RectTransform>()));
        StartCoroutine(UpdateLayout(Container.GetComponent<RectTransform>()));
        StartCoroutine(UpdateLayout(List_BuyBrush.GetComponent<RectTransform>()));
        StartCoroutine(UpdateLayout(List_BuyConversion.GetComponent<RectTransform>()));
        StartCoroutine(UpdateLayout(List_BuyInv.GetComponent<RectTransform>()));
        StartCoroutine(UpdateLayout(List_BuyRevive.GetComponent<RectTransform>()));
        
        //-----如果存在添加道具的显示文本，则先隐藏-----
        AddReviveText.gameObject.SetActive(false);
        AddBrushText.gameObject.SetActive(false);
        AddInvText.gameObject.SetActive(false);
        AddConversionText.gameObject.SetActive(false);
    }

    private void Hide()
    {
        AudioControl.Instance.PlaySound("Sound_pop");
        Page.SetActive(false);
        // Cancels every countdown and fade-in, and clears the Is* flags with them; Init sets them
        // again on the next Show for the boosts still running.
        CancelInvoke();
        IsAddBrushCapacity = IsAddInvTime = IsAddConversion = false;
    }

    void Init()
    {
        // Countdowns start only for boosts Base reports as not cancelled, and the flag is set with
        // each one. A later purchase then sees it running.
        if (!Base.Instance.IsCancelAddBrushCapacity()) //加锅倒计时
        {
            IsAddBrushCapacity = true;
            InvokeRepeating("AddBrushCapacityCountDown", 0, 1);
        }

        if (!Base.Instance.IsCancelAddInvTime()) //加暴走倒计时
        {
            IsAddInvTime = true;
            InvokeRepeating("AddInvTimeCountDown", 0, 1);
        }

        if (!Base.Instance.IsCancelAddConversion())//加转换能力倒计时
        {
            IsAddConversion = true;
            InvokeRepeating("AddConversionCountDown", 0, 1);
        }

        // Both counts are read fresh from Base on every open.
        GameStarText.text = Base.Instance.GetGameStarCount().ToString();
        LuckDrawText_3.text = Base.Instance.GetReviveCount().ToString();
    }

    private void LuckDraw_ID_0_OnClik()
    {
        CurrentEvent = LuckDraw_ID_0;
        NeedStar = LuckDraw_ID_0_Star;
        Draw("LUCK_DRAW_AD_ID_0");
    }

    private void LuckDraw_ID_1_OnClik()
    {
        CurrentEvent = LuckDraw_ID_1;
        NeedStar = LuckDraw_ID_1_Star;
        Draw("LUCK_DRAW_AD_ID_1");
    }

    private void LuckDraw_ID_2_OnClik()
    {
        CurrentEvent = LuckDraw_ID_2;
        NeedStar = LuckDraw_ID_2_Star;
        Draw("LUCK_DRAW_AD_ID_2");
    }
    private void LuckDraw_ID_3_OnClik()
    {
        CurrentEvent = LuckDraw_ID_3;
        NeedStar = LuckDraw_ID_3_Star;
        Draw("LUCK_DRAW_AD_ID_3");
    }


    void Draw(string Id)
    {
        // For example, with 12 stars, the item costing 15 only shows the popup and nothing is
        // deducted. The item costing 5 leaves 7 stars.
        if (Base.Instance.GetGameStarCount() >= NeedStar)
        {
            SetGameStar(-NeedStar);
            DrawResult();
        }
        else
        {
            PopupScript.Instance.Show("五角星数量不够哦!");
        }
    }

    void DrawResult()
    {
        // There is no default case, so an unknown key grants nothing, but the BuyProp sound still
        // plays.
        switch (CurrentEvent)
        {
            case LuckDraw_ID_0 : 
                print("增大能量槽");
                AddBrushCapacity();
                PopupScript.Instance.Show("超大能量槽");
                break;
            case LuckDraw_ID_1:
                print("加长暴走时间");
                AddInvTime();
                PopupScript.Instance.Show("超级暴走");
                break;
            case LuckDraw_ID_2:
                print("增强转换能力");
                AddConversion();
                PopupScript.Instance.Show("超强吸收");
                break;
            case LuckDraw_ID_3:
                print("复活次数加1");
                AddReviveCount();
                PopupScript.Instance.Show("复活次数+1");
                break;
        }
        AudioControl.Instance.PlaySound("BuyProp");
    }


    /// <summary>
    /// Base is extended first. A countdown already running picks up the new maximum on its next
    /// tick, so only a stopped one is started here.
    /// </summary>
    void AddBrushCapacity()
    {
        Base.Instance.AddBrushCapacity();
        ShowAddBrushText();
        if (!IsAddBrushCapacity)
        {
            IsAddBrushCapacity = true;
            InvokeRepeating("AddBrushCapacityCountDown", 0, 1);
        }
    }

    void AddBrushCapacityCountDown()
    {
        long LeftTime;

        // GetNowTimeSpace returns the display text and the seconds left. The countdown ends only
        // when LeftTime is exactly 0.
        string time = Base.Instance.GetNowTimeSpace(Base.Instance.GetMaxBrushDurationTime(), out LeftTime);
        LuckDrawText_0.text = time;
        if (LeftTime == 0) //如果倒计时结束了
        {
            Base.Instance.IsCancelAddBrushCapacity();
            print("结束能量槽");
            IsAddBrushCapacity = false;
            CancelInvoke("AddBrushCapacityCountDown");
        }
    }

    void ShowAddBrushText()
    {
        // Cancelling the earlier fade first means a quick second purchase restarts the label at
        // alpha 0 and the origin, instead of two fades adding up.
        CancelInvoke("HideAddBrushText");
        print("给爷爬");
        AddBrushText.gameObject.SetActive(true);
        AddBrushText.GetComponent<RectTransform>().localPosition = new Vector2(0, 0);
        Color t_color = AddBrushText.color;
        t_color.a = 0;
        AddBrushText.color = t_color;
        // Ticks every 0.1 s, starting at once.
        InvokeRepeating("HideAddBrushText", 0, 0.1f);
    }

    /// <summary>
    /// Despite the name, each tick raises alpha by 0.1 and y by 4. The label turns fully opaque
    /// after about ten ticks, about a second and about 40 units up, and is then switched off.
    /// </summary>
    void HideAddBrushText()
    {
        Color t_color = AddBrushText.color;
        t_color.a += 0.1f;
        AddBrushText.color = t_color;
        Vector2 t = AddBrushText.GetComponent<RectTransform>().localPosition;
        t.y += 4;
        AddBrushText.GetComponent<RectTransform>().localPosition = t;
        if (t_color.a > 1)
        {
            AddBrushText.gameObject.SetActive(false);
            CancelInvoke("HideAddBrushText");
        }
    }


    void AddInvTime()
    {
        Base.Instance.AddInvTime();
        ShowAddInvText();
        if (!IsAddInvTime)
        {
            IsAddInvTime = true;
            InvokeRepeating("AddInvTimeCountDown", 0, 1);
        }
    }

    /// <summary>
    /// Same countdown pattern as the brush one, driving LuckDrawText_1 from Base's maximum time for
    /// this boost.
    /// </summary>
    void AddInvTimeCountDown()
    {
        long LeftTime;
        string time = Base.Instance.GetNowTimeSpace(Base.Instance.GetMaxInvDurationTime(), out LeftTime);
        LuckDrawText_1.text = time;
        if (LeftTime == 0)
        {
            print("结束暴走模式");

            IsAddInvTime = false;
            CancelInvoke("AddInvTimeCountDown");
        }
    }

    /// <summary>
    /// Same restartable fade as ShowAddBrushText, for the AddInvText label.
    /// </summary>
    void ShowAddInvText()
    {
        CancelInvoke("HideAddInvText");
        AddInvText.gameObject.SetActive(true);
        AddInvText.GetComponent<RectTransform>().localPosition = new Vector2(0, 0);
        Color t_color = AddInvText.color;
        t_color.a = 0;
        AddInvText.color = t_color;
        InvokeRepeating("HideAddInvText", 0, 0.1f);
    }

    void HideAddInvText()
    {
        Color t_color = AddInvText.color;
        t_color.a += 0.1f;
        AddInvText.color = t_color;
        Vector2 t = AddInvText.GetComponent<RectTransform>().localPosition;
        t.y += 4;
        AddInvText.GetComponent<RectTransform>().localPosition = t;
        if (t_color.a > 1)
        {
            AddInvText.gameObject.SetActive(false);
            CancelInvoke("HideAddInvText");
        }
    }

    /// <summary>
    /// Same order as AddBrushCapacity: Base, then label, then the countdown only if its flag is
    /// clear.
    /// </summary>
    void AddConversion()
    {
        Base.Instance.AddConversion();
        ShowAddConversionText();
        if (!IsAddConversion)
        {
            IsAddConversion = true;
            InvokeRepeating("AddConversionCountDown", 0, 1);
        }
    }

    /// <summary>
    /// Drives LuckDrawText_2 and clears IsAddConversion when the time runs out.
    /// </summary>
    void AddConversionCountDown()
    {
        long LeftTime;

        string time = Base.Instance.GetNowTimeSpace((Base.Instance.GetMaxConversionDurationTime()), out LeftTime);
        LuckDrawText_2.text = time;
        if (LeftTime == 0)
        {
            print("结束转换模式");
            IsAddConversion = false;
            CancelInvoke("AddConversionCountDown");
        }
    }

    /// <summary>
    /// Same restartable fade, for the AddConversionText label.
    /// </summary>
    void ShowAddConversionText()
    {
        CancelInvoke("HideAddConversionText");
        AddConversionText.gameObject.SetActive(true);
        AddConversionText.GetComponent<RectTransform>().localPosition = new Vector2(0, 0);
        Color t_color = AddConversionText.color;
        t_color.a = 0;
        AddConversionText.color = t_color;
        InvokeRepeating("HideAddConversionText", 0, 0.1f);
    }

    void HideAddConversionText()
    {
        Color t_color = AddConversionText.color;
        t_color.a += 0.1f;
        AddConversionText.color = t_color;
        Vector2 t = AddConversionText.GetComponent<RectTransform>().localPosition;
        t.y += 4;
        AddConversionText.GetComponent<RectTransform>().localPosition = t;
        if (t_color.a > 1)
        {
            AddConversionText.gameObject.SetActive(false);
            CancelInvoke("HideAddConversionText");
        }
    }

    /// <summary>
    /// Revives have no timer. The count rises by 1 and the label is refreshed at once from Base.
    /// </summary>
    void AddReviveCount()
    {
        Base.Instance.SetReviveCount(1);
        LuckDrawText_3.text = Base.Instance.GetReviveCount().ToString();
        ShowAddReviveText();
    }

    void ShowAddReviveText()
    {
        CancelInvoke("HideAddReviveText");
        AddReviveText.gameObject.SetActive(true);
        AddReviveText.GetComponent<RectTransform>().localPosition = new Vector2(0, 0);
        Color t_color = AddReviveText.color;
        t_color.a = 0;
        AddReviveText.color = t_color;
        InvokeRepeating("HideAddReviveText", 0, 0.1f);
    }

    void HideAddReviveText()
    {
        Color t_color = AddReviveText.color;
        t_color.a += 0.1f;
        AddReviveText.color = t_color;
        Vector2 t = AddReviveText.GetComponent<RectTransform>().localPosition;
        t.y += 4;
        AddReviveText.GetComponent<RectTransform>().localPosition = t;
        if (t_color.a > 1)
        {
            AddReviveText.gameObject.SetActive(false);
            CancelInvoke("HideAddReviveText");
        }
    }
    
    /// <summary>
    /// num is signed, and Draw passes the negative cost. The label is re-read from Base rather than
    /// worked out here.
    /// </summary>
    private void SetGameStar(int num)
    {
        Base.Instance.SetGameStarCount(num);
        GameStarText.text = Base.Instance.GetGameStarCount().ToString();
    }
    
}
