/*
 * Sets up an obstacle that Init randomly makes a square or a circle, with the matching sprite and
 * collider. It starts as an empty, static body. Filling it through SetFill, or through the
 * repeated Run ticks, turns it into a dynamic body once the fill reaches 1. SetSize reads the
 * chosen shape, so Init must run before it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TrapObs : MapBlock
{
    //方形
    [Header("方形碰撞体")]
    public BoxCollider2D _boxCollider;

    //圆形
    [Header("圆形碰撞体")]
    public CircleCollider2D _circleCollider;

    //方形
    [Header("方形")]
    public Sprite RectSprite;

    //圆形
    [Header("圆形")]
    public Sprite CircleSprite;

    //图片
    [Header("图片")]
    public Image img;

    //类型
    private string Type;

    //常量
    private const string _Circle = "Circle";
    private const string _Rect = "Rect";

    //初始化
    public override void Init()
    {
        // The body is made static before filling so that the obstacle stays in place until it is
        // full.
        base.Init();

        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

        //类型
        if (UnityEngine.Random.Range(0, 10) >= 5)
        {
            Type = TrapObs._Rect;
        }
        else
        {
            Type = TrapObs._Circle;
        }
        ChangeImg();

        // Fill starts at 0, so the obstacle starts out invisible.
        img.fillAmount = 0;
    }

    //更换图片
    private void ChangeImg()
    {
        if (Type == _Rect)
        {
            img.sprite = RectSprite;
            _circleCollider.enabled = false;
            _boxCollider.enabled = true;
        }
        else
        {
            img.sprite = CircleSprite;
            _circleCollider.enabled = true;
            _boxCollider.enabled = false;
        }
    }

    //修改填充
    void Run()
    {
        float value = img.fillAmount;
        value += 0.1f;
        img.fillAmount = value;
        if (value >= 1)
        {
            CancelInvoke("Run");
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        }
    }

    //获取填充
    public float GetFill()
    {
        return img.fillAmount;
    }

    //设置填充
    public float SetFill(float num)
    {
        // fillAmount is clamped to 1. Every call made at full fill takes this branch again and
        // adds another upward push.
        img.fillAmount += num;

        if (img.fillAmount >= 1)
        {
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * 3);
        }

        return img.fillAmount;
    }

    //设置宽度
    public override void SetSize(float size, float H = 200)
    {
        //设置大小
        GetComponent<RectTransform>().sizeDelta = new Vector2(size, size);

        //碰撞体大小
        float TheSize = size - 8;
        // A Type that is not "Rect", including an unset one, sizes the circle collider instead.
        if (Type == _Rect)
        {
            _boxCollider.size = new Vector2(TheSize, TheSize);
        }
        else
        {
            // The collider is 8 units smaller than the sprite. A size of 100 gives a 92×92 box or
            // a radius of 46.
            _circleCollider.radius = TheSize / 2;
        }
    }

    //获取类名
    public override string GetName()
    {
        return "TrapObs";
    }
}
