/*
 * A brush stroke that, once touched, flags itself collected and 0.2 seconds later hands its
 * GameObject to Game; Init clears the flag so it can be collected again.
 */
using UnityEngine;

/// <summary>
/// 画笔
/// </summary>
public class Brush : MonoBehaviour
{
    bool IsCollect;
    int count;

    public void Init()
    {
        IsCollect = false;
        count = 0;
        GetComponent<RectTransform>().sizeDelta = new Vector2(4, 4);
    }

    public void Collect()
    {
        if (IsCollect)
        {
            return;
        }
        count++;
        IsCollect = true;
        Invoke("CollectSelf", 0.2f);
    }

    void CollectSelf()
    {
        Game.Instance.CollectBursh(gameObject);
    }

    public bool GetCollectState()
    {
        return IsCollect;
    }
}
