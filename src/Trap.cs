/*
 * Sets up a pit-style map block whose width follows the requested size and whose height is fixed
 * at 100. Its bottom border and that border's collider are matched to the full width at a
 * thickness of 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trap : MapBlock
{

    //左边框
    [Header("左边框")]
    public GameObject LeftBorder;

    //右边框
    [Header("右边框")]
    public GameObject RightBorder;

    //底部边框
    [Header("底部边框")]
    public GameObject DownBorder;

    //设置宽度
    public override void SetSize(float size, float H = 100)
    {
        print("陷阱" + H);
        // The H argument is only logged, and the block height is always 100.
        GetComponent<RectTransform>().sizeDelta = new Vector2(size, 100);
        DownBorder.GetComponent<RectTransform>().sizeDelta = new Vector2(size, 5);
        DownBorder.GetComponent<BoxCollider2D>().size = new Vector2(size, 5);
    }

    //获取类名
    public override string GetName()
    {
        return "Trap";
    }
}
