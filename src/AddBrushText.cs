using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角色头上的增加能量文字，向上飘并渐显，结束后交还给 Game
/// </summary>
public class AddBrushText : MonoBehaviour
{
    private Text _text;

    void Awake()
    {
        _text = GetComponent<Text>();
    }

    //显示
    public void Show(Vector2 posi, int num)
    {
        CancelInvoke("FloatText");
        _text.text = "+" + num;
        Color t_color = _text.color;
        t_color.a = 0;
        _text.color = t_color;
        GetComponent<RectTransform>().localPosition = posi;
        InvokeRepeating("FloatText", 0, 0.1f);
    }

    //向上飘
    void FloatText()
    {
        Color t_color = _text.color;
        t_color.a += 0.1f;
        _text.color = t_color;
        Vector2 t = GetComponent<RectTransform>().localPosition;
        t.y += 4;
        GetComponent<RectTransform>().localPosition = t;
        if (t_color.a > 1)
        {
            Game.Instance.HideAddBrushText(gameObject);
        }
    }

    //清除
    public void Clear()
    {
        CancelInvoke("FloatText");
        gameObject.SetActive(false);
    }
}
