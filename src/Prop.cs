/*
 * Handles a collectible item that is either a heart (ID 0) or invincibility (any other ID),
 * showing Imgs[0] or Imgs[1] to match. Init picks the ID: a fixed DefaultPropID wins, otherwise a
 * static streak counter shared by all props forces an invincibility item after three to five
 * hearts in a row. The first trigger contact with a "Role" object reports the item to Game.GetProp
 * once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Prop : MapBlock
{
    //默认ID 0爱心 1无敌
    [Header("默认ID 0爱心 1无敌")]
    public int DefaultPropID = -1;

    //道具图片
    [Header("道具图片")]
    public List<Sprite> Imgs;

    //图片对象
    private Image _img;

    //是否被吃掉
    private bool IsEat;

    //道具的ID
    private int PropID;

    //连续生成爱心的数量
    public static int CreteProp0Count;

    //道具不会被清除
    public bool UnRemove;

    //Awake
    void Awake()
    {
        _img = GetComponent<Image>();
    }
	// Use this for initialization
	void Start ()
    {
		
	}

    //初始化
    public override void Init()
    {
        IsEat = false;

        int ID = -1;
        if (DefaultPropID != -1)
        {
            ID = DefaultPropID;
        }
        else
        {
            // The int overload excludes the upper bound, so MaxCount is 3, 4 or 5. For example, a
            // streak of 4 with a draw of 4 produces invincibility.
            int MaxCount = UnityEngine.Random.Range(3, 6);//太密集和太稀疏都不好
            if (CreteProp0Count >= MaxCount)
            {
                ID = 1;
            }
            else
            {
                ID = 0;
            }
        }

        SetProp(ID);
    }

    //设置类型
    private void SetProp(int id)
    {
        PropID = id;
        if (id == 0)//增加爱心
        {
            // The counter is static, so hearts from every Prop, including ones with a fixed
            // DefaultPropID, add to the same streak.
            Prop.CreteProp0Count++;
            _img.sprite = Imgs[0];
        }
        else//无敌
        {
            Prop.CreteProp0Count = 0;
            _img.sprite = Imgs[1];
        }
    }
	
    //碰撞
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // IsEat stops repeated trigger contacts from reporting the same item twice, and Init
        // clears it again.
        if (IsEat)
        {
            return;
        }

        if (collision.gameObject.tag == "Role")
        {
            IsEat = true;
            Game.Instance.GetProp(gameObject, PropID);
        }
    }

    //获取类名
    public override string GetName()
    {
        return "Prop";
    }
}
