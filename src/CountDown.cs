/*
 * Shows a pulsing countdown number that drops by one each second and, on reaching zero, hides
 * itself and runs the optional callback. StartCountDown sets the count, starts ScaleText repeating
 * and shows the object; Update then does the counting while IsRun is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDown : MonoBehaviour
{
    [Header("倒计时文本")]
    public Text TimeText;

    private int TimeCount;
    private float NowTime;
    private bool IsRun;
    private float ScaleSpeed;
    public delegate void CountDownFunc();
    CountDownFunc func;

    void Start()
    {
        Hide();
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    /// <param name="t">时间间隔</param>
    /// <param name="f">结束回调函数</param>
    public void StartCountDown(int t, CountDownFunc f = null)
    {
        TimeCount = t;
        TimeText.text = TimeCount.ToString();

        ScaleSpeed = 0.02f;
        // Repeats until Hide cancels it.
        InvokeRepeating("ScaleText", 0, 0.01f);

        TimeText.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
        func = f;
        NowTime = 0;
        Show();
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        IsRun = true;
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    private void Hide()
    {
        CancelInvoke("ScaleText");
        gameObject.SetActive(false);
        IsRun = false;
    }

    /// <summary>
    /// 缩放文字
    /// </summary>
    void ScaleText()
    {
        Vector2 scale = TimeText.GetComponent<RectTransform>().localScale;
        scale.x += ScaleSpeed;
        scale.y += ScaleSpeed;
        // Reversing at the bounds makes the scale swing back and forth between about 0.8 and 1.5
        // in 0.02 steps.
        if (scale.x >= 1.5f || scale.x <= 0.8f)
        {
            ScaleSpeed = -ScaleSpeed;
        }
        TimeText.GetComponent<RectTransform>().localScale = scale;
    }

    private void Update()
    {
        if (!IsRun)
        {
            return;
        }
        NowTime += Time.deltaTime;
        if (NowTime >= 1)
        {
            // Resetting to zero rather than subtracting 1 drops the overshoot, so each tick waits
            // at least one full second.
            NowTime = 0;
            TimeCount--;
            // E.g. with t=3 the text shows 3, 2, 1, and the callback runs on the third tick, after
            // Hide.
            if (TimeCount <= 0)
            {
                Hide();
                if (func != null)
                {
                    func();
                }
            }
            TimeText.text = TimeCount.ToString();
        }
    }
}
