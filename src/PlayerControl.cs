/*
 * Turns pointer input on this object into game actions: a press records the start point, each drag
 * draws toward the new position, a release clears the last brush and a click can trigger a sprint.
 * It also drives the speed-up and clear-line buttons, each with a cooldown mask. Every action is
 * forwarded to Game.Instance, and tutorial steps in GuideScript.Instance are stopped when their
 * state flag is set and their stop flag is not. Awake must run before other scripts use Instance,
 * and Start wires the handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerControl : MonoBehaviour
{
    //单例
    public static PlayerControl Instance;

    //操作UI
    [Header("操作UI")]
    public GameObject PlayerControlUI;

    //加速按钮
    [Header("加速按钮")]
    public Button AddSpeedBtn;

    //加速按钮是否可以使用
    private bool AddSpeedEnabled = true;

    //清除画线按钮
    [Header("清除画线按钮")]
    public Button ClearLineBtn;

    //加速按钮遮罩
    [Header("加速按钮遮罩")]
    public Image AddSpeedBtnMask;

    //清除画线遮罩
    [Header("清除画线遮罩")]
    public Image ClearLineBtnMask;

    //鼠标坐标
    private Vector2 MousePosi;

    // Use this for initialization
    void Awake()
    {
        // The singleton is set in Awake rather than Start so that other scripts' Start methods can
        // already reach it.
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // All four handlers are registered on this component's own GameObject, so only pointer
        // events that land on it are handled here.
        EventTriggerListener.Get(gameObject).onDown = OnClickDown;
        EventTriggerListener.Get(gameObject).onDraging = OnDrag;
        EventTriggerListener.Get(gameObject).onClick = OnClick;
        EventTriggerListener.Get(gameObject).onUp = OnClickUp;
        // The control UI stays hidden until Show is called.
        PlayerControlUI.SetActive(false);

        AddSpeedBtn.onClick.AddListener(ClickAddSpeed);
        ClearLineBtn.onClick.AddListener(ClickClearLine);

    }

    //显示
    public void Show()
    {
        PlayerControlUI.SetActive(true);
    }

    //隐藏
    public void Hide()
    {
        PlayerControlUI.SetActive(false);
    }

    //隐藏按钮
    public void HideBtn()
    {
        AddSpeedBtn.gameObject.SetActive(false);
        ClearLineBtn.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    //绑定事件
    private void Bind()
    {
    }

    //点击
    void OnClick(BaseEventData pointData)
    {
        //新手指引关闭
        if (GuideScript.Instance.Guide2State && !GuideScript.Instance.Guide2Stop)
        {
            GuideScript.Instance.StopGuide2();
        }
        if (GuideScript.Instance.Guide3State && !GuideScript.Instance.Guide3Stop)
        {
            GuideScript.Instance.StopGuide3();
        }

        if (Game.Instance.IsCollisionBoundary)
        {
            // AddSprint runs on every click made while touching the boundary, even when
            // ClickAddSpeed below returns early because the speed-up is still cooling down.
            Game.Instance.AddSprint();
            ClickAddSpeed();
        }
    }

    //按下鼠标
    void OnClickDown(PointerEventData pointData)
    {
        // Seeds MousePosi so that the first drag segment starts at the press point and not at a
        // stale earlier position.
        MousePosi = pointData.position;
    }

    //松开鼠标
    void OnClickUp(BaseEventData pointData)
    {
        //UI接受事件的时候+ 0.5f 会让刷子飞起来
        Game.Instance.LastBrushObj = null;
        // Resetting the last brush means the next drag does not continue from the previous
        // stroke's brush or angle.
        Game.Instance.LastBrushAngle = 0;

        //新手指引关闭
        if (GuideScript.Instance.Guide0State && !GuideScript.Instance.Guide0Stop)
        {
            print("停止");
            GuideScript.Instance.StopGuide0();
        }
    }

    //拖动
    void OnDrag(PointerEventData pointData)
    {

        // The previous position is copied before MousePosi is overwritten, because LerpDraw needs
        // both ends of the segment covered by this drag event.
        Vector2 LastPosi = MousePosi;

        MousePosi = pointData.position;

        //画点
        Game.Instance.DrawPoint(MousePosi);

        //线的插值计算
        Game.Instance.LerpDraw(LastPosi, MousePosi);

    }

    //点击加速
    public void ClickAddSpeed()
    {
        // AddSpeedEnabled, not the Button state alone, gates this method, because OnClick calls it
        // directly and would otherwise bypass the disabled button.
        if (!AddSpeedEnabled)
        {
            return;
        }

        //新手指引关闭
        if (GuideScript.Instance.Guide1State && !GuideScript.Instance.Guide1Stop)
        {
            GuideScript.Instance.StopGuide1();
        }

        AddSpeedBtnMask.fillAmount = 1;
        Game.Instance.RoleAddSpeed();
        AddSpeedBtn.enabled = false;
        AddSpeedEnabled = false;
        // Starts at delay 0 and repeats every 0.1 s, so the first tick runs right away and drops
        // the mask to 0.9.
        InvokeRepeating("AddSpeedCD", 0, 0.1f);
    }

    //加速冷却
    void AddSpeedCD()
    {
        float value = AddSpeedBtnMask.fillAmount;
        // Each tick removes a tenth of the mask, so the cooldown ends after about ten ticks,
        // roughly one second.
        value -= 0.1f;
        AddSpeedBtnMask.fillAmount = value;
        if (value <= 0)
        {
            CancelInvoke("AddSpeedCD");
            AddSpeedEnabled = true;
            AddSpeedBtn.enabled = true;
        }
    }

    //点击清除画线
    void ClickClearLine()
    {
        //新手指引关闭
        if (GuideScript.Instance.Guide1_1State && !GuideScript.Instance.Guide1_1Stop)
        {
            GuideScript.Instance.StopGuide1_1();
        }

        ClearLineBtnMask.fillAmount = 1;
        Game.Instance.ClearLine();
        ClearLineBtn.enabled = false;
        // Uses the same ten-tick schedule as the speed-up cooldown, but only the Button's enabled
        // flag blocks repeat clicks here.
        InvokeRepeating("ClearLineCD", 0, 0.1f);
    }

    //画线冷却
    void ClearLineCD()
    {
        float value = ClearLineBtnMask.fillAmount;
        value -= 0.1f;
        ClearLineBtnMask.fillAmount = value;
        if (value <= 0)
        {
            CancelInvoke("ClearLineCD");
            ClearLineBtn.enabled = true;
        }
    }
}
