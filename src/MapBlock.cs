using UnityEngine;

/// <summary>
/// 地图块：障碍、道具和陷阱的基类，本身是普通的路面块
/// </summary>
public class MapBlock : MonoBehaviour
{
    //设置宽度和高度
    public virtual void SetSize(float size, float H)
    {
        GetComponent<RectTransform>().sizeDelta = new Vector2(size, H);
        BoxCollider2D box = GetComponent<BoxCollider2D>();
        if (box != null)
        {
            box.size = new Vector2(size, H);
        }
    }

    //初始化
    public virtual void Init()
    {
    }

    //获取类名
    public virtual string GetName()
    {
        return "MapBlock";
    }

    //获取宽度
    public float GetWidth()
    {
        return GetComponent<RectTransform>().sizeDelta.x;
    }
}
