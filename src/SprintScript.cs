using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 冲刺进度条：撞到边界后显示，每次点击增加一格，满了就可以撞破纸
/// </summary>
public class SprintScript : MonoBehaviour
{
    //点满需要的次数
    private const int MaxCount = 10;

    private int Count;

    //进度条图片
    private Image _img;

    void Awake()
    {
        _img = GetComponent<Image>();
    }

    void Start()
    {
        Hide();
    }

    //显示
    public void Show()
    {
        Count = 0;
        _img.fillAmount = 0;
        gameObject.SetActive(true);
    }

    //隐藏
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    //增加一次点击
    public void Add()
    {
        Count++;
        _img.fillAmount = GetValue();
    }

    //获取进度 0到1
    public float GetValue()
    {
        return Mathf.Min(1f, (float)Count / MaxCount);
    }
}
