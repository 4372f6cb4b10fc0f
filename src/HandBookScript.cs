/*
 * Builds the handbook list once at Start. For each doodling key from Base, from index 2 on, it
 * creates an item under Container and initializes it with Base's name and a description from a
 * fixed table. The panel starts hidden, and its open and close buttons toggle HandbookCanvas with
 * a pop sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandBookScript : MonoBehaviour
{
    [Header("打开按钮")]
    public UnityEngine.UI.Button HandbookBtn;
    [Header("关闭按钮")]
    public UnityEngine.UI.Button CloseBtn;
    [Header("HandbookCanvas")]
    public GameObject HandbookCanvas;

    Dictionary<string,string> DoolingDescribe;//key 对应 描述

    [Header("Item预制体")]
    public GameObject ItemPrefab;
    [Header("容器")]
    public GameObject Container;
    void Start()
    {
        Init();
        Hide();
        //绑定打开按钮事件
        this.HandbookBtn.onClick.AddListener(Show);
        //绑定关闭按钮事件
        this.CloseBtn.onClick.AddListener(Hide);
    }

    //初始化
    private void Init(){
        string[] doodlings = Base.Instance.GetDoodlingSpiteStr();
        // Starting at 2 skips the first two keys in the array; e.g. a six-key array yields four
        // items.
        for(int i = 2;i < doodlings.Length;i++){
            GameObject ItemObj = GameObject.Instantiate(this.ItemPrefab,this.Container.transform);
            string key = doodlings[i];
            //获取名字
            string name = Base.Instance.GetDoodlingName(key);
            // Keys missing from DoolingDescribe keep this placeholder.
            string describe = "未知";
            if(DoolingDescribe.ContainsKey(key) == true){
                //获取对应的描述
                describe = DoolingDescribe[key];
            }
            //调用组件初始化
            ItemObj.GetComponent<HandBookItem>().Init(key,name,describe);
        }
    }

    

    //显示图鉴
    private void Show(){
        AudioControl.Instance.PlaySound("Sound_pop");
        this.HandbookCanvas.SetActive(true);
    }

    private void Hide(){
        AudioControl.Instance.PlaySound("Sound_pop");
        this.HandbookCanvas.SetActive(false);
    }

    //解锁图鉴
    private void Unlock(){
        
    }

    /// <summary>
    /// Fills the table when the component is constructed, so it is ready before Start calls Init.
    /// </summary>
    public HandBookScript(){//构造函数
        DoolingDescribe = new Dictionary<string, string>(){
            {Base.DoodlingHeart,"这是一个爱心"},
            {Base.DoodlingStar,"这是一个五角星"},
            {Base.Doodling0,"充满未知和恐惧"},
            {Base.Doodling1,"那是个噩梦"},
            {Base.Doodling2,"长痛不如短痛"},
        };
    }
}
