/*
 * Builds a two-part trap block. The upper part is a random-width section half a screen high, and
 * the lower part is a full-width section 100 high. Each upper side wall is split into a top and a
 * bottom segment with an 80-unit opening between them. The opening's height on each side is chosen
 * at random.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Trap1 : MapBlock
{

    //上面的陷阱
    [Header("上面陷阱")]
    public GameObject UpTrap;

    //下面的陷阱
    [Header("下面陷阱")]
    public GameObject DownTrap;

    //八块的边框 经过4个陷阱空位
    [Header("UpLeftTop")]
    public GameObject UpLeftTop;
    public BoxCollider2D UpLeftTopBox;

    [Header("UpLeftBottom")]
    public GameObject UpLeftBottom;
    public BoxCollider2D UpLeftBottomBox;

    [Header("UpRightTop")]
    public GameObject UpRightTop;
    public BoxCollider2D UpRightTopBox;

    [Header("UpRightBottom")]
    public GameObject UpRightBottom;
    public BoxCollider2D UpRightBottomBox;

    [Header("UpDown")]
    public BoxCollider2D UpDownBox;

    [Header("DownLeft")]
    public BoxCollider2D DownLeftBox;

    [Header("DownRight")]
    public BoxCollider2D DownRightBox;

    [Header("DownDown")]
    public BoxCollider2D DownDownBox;

    //设置宽度
    public override void SetSize(float size, float H = 200)
    {
        //基础宽度
        float UpW1 = UnityEngine.Random.Range(size * 0.3f, size * 0.7f);//1和3块宽度
        // UpH is half the screen height, and the root is sized to that plus 100 so that it covers
        // both parts.
        float UpH = Game.Instance.ScreenHeight / 2f;

        float DownW1 = size;
        float DownH = 100;

        //设置宽度
        GetComponent<RectTransform>().sizeDelta = new Vector2(size, UpH + 100);
        UpTrap.GetComponent<RectTransform>().sizeDelta = new Vector2(UpW1, UpH); //Vector2(随机宽度,  上半屏幕)
        DownTrap.GetComponent<RectTransform>().sizeDelta = new Vector2(DownW1, DownH);  //Vector2(整体宽度,  底部高度)

        //基础的UP偏移
        float UpBaseH = 80;
        float UpHH =  Game.Instance.ScreenHeight / 2f;

        // Both bounds leave room for the 80-unit gap, so the top borders keep at least 20.
        float UpW2 = UnityEngine.Random.Range(50, UpHH - 100);//左下边框高度
        float UpW4 = UnityEngine.Random.Range(50, UpHH - 100);//右下边框高度

        // With a half height of 500, a bottom segment of 150 leaves a top segment of 500 - 150 -
        // 80 = 270, and the three heights add up to 500.
        float TheUpW1H = UpHH - UpW2 - UpBaseH;
        float TheUpW2H = UpW2;
        UpLeftTop.GetComponent<RectTransform>().sizeDelta = new Vector2(5, TheUpW1H);
        UpLeftTopBox.size = new Vector2(5, TheUpW1H);
        // A negative half-height offset makes the top segment's collider extend downward from its
        // object's origin.
        UpLeftTopBox.offset = new Vector2(0, -TheUpW1H/2);

        UpLeftBottom.GetComponent<RectTransform>().sizeDelta = new Vector2(5, TheUpW2H);
        UpLeftBottomBox.size = new Vector2(5, TheUpW2H);
        // A positive half-height offset makes the bottom segment's collider extend upward from its
        // origin, so the two segments grow toward the opening.
        UpLeftBottomBox.offset = new Vector2(0, TheUpW2H / 2);


        float TheUpW3H = UpHH - UpW4 - UpBaseH;
        float TheUpW4H = UpW4;
        UpRightTop.GetComponent<RectTransform>().sizeDelta = new Vector2(5, TheUpW3H);
        UpRightTopBox.size = new Vector2(5, TheUpW3H);
        UpRightTopBox.offset = new Vector2(0, -TheUpW3H / 2);

        UpRightBottom.GetComponent<RectTransform>().sizeDelta = new Vector2(5, TheUpW4H);
        UpRightBottomBox.size = new Vector2(5, TheUpW4H);
        UpRightBottomBox.offset = new Vector2(0, TheUpW4H / 2);

        //UP
        UpDownBox.size = new Vector2(UpW1, 10);

        //Down
        DownLeftBox.size = new Vector2(10, DownH);
        DownRightBox.size = new Vector2(10, DownH);
        DownDownBox.size = new Vector2(DownW1, 10);
    }

    //获取类名
    public override string GetName()
    {
        return "Trap1";
    }
}
