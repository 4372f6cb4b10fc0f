/*
 * Fills one handbook entry from Base for a key: unlocked entries show the sprite and name, and
 * locked ones show the distance needed to unlock.
 */
using UnityEngine;

public class HandBookItem : MonoBehaviour
{
    [Header("已解锁")]
    public GameObject UnlockObj;
    [Header("未解锁")]
    public GameObject LockObj;
    [Header("图片")]
    public UnityEngine.UI.Image _img;
    [Header("未解锁图片")]
    public UnityEngine.UI.Image _LockImg;
    [Header("name")]
    public UnityEngine.UI.Text _name;
    [Header("描述")]
    public UnityEngine.UI.Text _describe;
    [Header("解锁距离文本")]
    public UnityEngine.UI.Text _distanceText;


    //初始化
    public void Init(string key,string name,string describe){
        bool IsUnlock = Base.Instance.GetDoodlingState(key);
        Sprite img = Base.Instance.GetDoodlingSprite(key);
        if(IsUnlock == true){//如果已经解锁
            this.LockObj.SetActive(false);
            this._img.sprite = img;
            this._name.text = name;
            this._describe.text = describe;
            // The description is assigned but left hidden.
            this._describe.gameObject.SetActive(false);
        }else{
            int distance = Base.Instance.GetDoodlingDistance(key);
            // E.g. a distance of 300 puts 300 between the two text parts; the sprite, name and
            // description stay unset for locked entries.
            this._distanceText.text = "逃离"+distance+"CM 解锁";
        }
    }
}
