/*
 * A distance label that Init fills with the given text plus "cm" and that each Move call shifts
 * horizontally until it passes the left screen edge.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 距离文本
/// </summary>
public class DistanceTextObs : MonoBehaviour
{
    Text _text;
    BoxCollider2D _box;
    bool IsRun;

    void Start()
    {
        _text = GetComponent<Text>();
        _box = GetComponent<BoxCollider2D>();
    }

    /// <summary>
    /// Uses _text, which Start fills, so it must run after Start.
    /// </summary>
    public void Init(string dist)
    {
        _text.text = dist + "cm";
        IsRun = true;
    }

    public void Move(float speed)
    {
        if (!IsRun)
        {
            return;
        }
        Vector2 pos = GetComponent<RectTransform>().localPosition;
        pos.x += speed;
        if (pos.x <= -Game.Instance.ScreenWidth)
        {
            IsRun = false;
        }
        GetComponent<RectTransform>().localPosition = pos;
    }
}
