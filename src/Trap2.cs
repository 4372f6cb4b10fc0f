/*
 * Builds a pillar pair half a screen high. A random split point sets the upper pillar's bottom,
 * and the lower pillar stops 50 units under it, leaving a gap to pass through. The sprites and
 * their colliders are sized together, but the side and edge colliders are left unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Trap2 : MapBlock
{

    //上面的柱子
    [Header("上面柱子")]
    public GameObject UpTrap;

    //下面的柱子
    [Header("下面柱子")]
    public GameObject DownTrap;

    //上面的柱子碰撞体
    [Header("上面柱子碰撞体")]
    public BoxCollider2D UpBox;

    //下面的柱子碰撞体
    [Header("下面柱子碰撞体")]
    public BoxCollider2D DownBox;

    //四个边框 UpLeft
    [Header("UpLeft")]
    public BoxCollider2D UpLeftBox;

    //UpRight
    [Header("UpRight")]
    public BoxCollider2D UpRightBox;

    //UpDown
    [Header("UpDown")]
    public BoxCollider2D UpDownBox;

    //DownLeft
    [Header("DownLeft")]
    public BoxCollider2D DownLeftBox;

    //DownRight
    [Header("DownRight")]
    public BoxCollider2D DownRightBox;

    //DownDown
    [Header("DownDown")]
    public BoxCollider2D DownDownBox;

    //设置宽度
    public override void SetSize(float size, float H = 200)
    {

        float UpW = size;
        float UpH = Game.Instance.ScreenHeight/2f;

        float DownW = size;

        // For example, with UpH 500 and TheUpHeight 200, the upper pillar is 300 tall at y 200 and
        // the lower pillar is 150 tall at y 0, leaving a 50 gap.
        float TheUpHeight = UnityEngine.Random.Range(50, UpH-50);
        float TheDownHeight = UpH - TheUpHeight;
        //让他不会太挤
        float TheUpHeight0 = TheUpHeight - 50;

        //设置宽度
        GetComponent<RectTransform>().sizeDelta = new Vector2(size, UpH);
        UpTrap.GetComponent<RectTransform>().sizeDelta = new Vector2(UpW, TheDownHeight);
        UpTrap.GetComponent<RectTransform>().localPosition = new Vector2(UpTrap.GetComponent<RectTransform>().localPosition.x, TheUpHeight);
        DownTrap.GetComponent<RectTransform>().sizeDelta = new Vector2(DownW, TheUpHeight0);
        DownTrap.GetComponent<RectTransform>().localPosition = new Vector2(DownTrap.GetComponent<RectTransform>().localPosition.x, 0);//保持在下方和上方的差距是50

        UpBox.size = new Vector2(UpW, TheDownHeight);
        // Offsetting by half the height makes each pillar's collider extend upward from its
        // object's origin.
        UpBox.offset = new Vector2(0, TheDownHeight/2);
        DownBox.size = new Vector2(DownW, TheUpHeight0);
        DownBox.offset = new Vector2(0, TheUpHeight0 / 2);
    }

    //获取类名
    public override string GetName()
    {
        return "Trap2";
    }
}
