/*
 * Leaves a trail of afterimages behind the Ghost object. While running, Update creates one every
 * 0.1 seconds at Ghost's position and rotation, taking a pooled object from Game or building a new
 * UI Image under Container, and hands it to Game. Every IntervalTime seconds it asks Game to
 * remove one, even after StopRun, so the trail drains away. Neither timer advances while Game
 * reports the game as not running.
 */
using UnityEngine;



public class GhostEffect : MonoBehaviour
{
    [Header("容器")]
    public GameObject Container;
    [Header("残影主体")]
    public GameObject Ghost;
    [Header("残影图片")]
    public Sprite Img;
    [Range(0f, 2f)]
    public float IntervalTime;

    private bool IsRun;//是否生成残影
    private float _time;
    private float RemoveTime;//残影的销毁时间


    public void StartRun() {
        IsRun = true;
        // Resetting the timer means the first afterimage appears 0.1 seconds after starting.
        _time = 0;
    }

    public void StopRun() {
        IsRun = false;
    }

    private void Create(){
        GameObject GhostPrefab = Game.Instance.GetGhostPoolObj();
        if(GhostPrefab == null){
            GhostPrefab = new GameObject();
            // Adding an Image gives the new object a RectTransform, which the sizeDelta line below
            // relies on; pooled objects skip this setup and keep their earlier sprite and size.
            var GhostImg = GhostPrefab.AddComponent<UnityEngine.UI.Image>();
            //设置父物体
            GhostPrefab.transform.SetParent(Container.transform);
            //设置图片
            GhostImg.sprite = this.Img;
            GhostPrefab.transform.localScale = this.Ghost.transform.localScale;
            GhostPrefab.GetComponent<RectTransform>().sizeDelta = this.Ghost.GetComponent<RectTransform>().sizeDelta;
        }
          
        //赋值位置
        GhostPrefab.transform.position = this.Ghost.transform.position;
        //赋值旋转
        GhostPrefab.transform.rotation = this.Ghost.transform.rotation;
        //添加到游戏管理器残影队列里
        Game.Instance.AddGhostEffect(GhostPrefab);
    }

    private void Update() {
        if(Game.Instance.GetGameState() == false) return;

        RemoveTime += Time.deltaTime;
        // With IntervalTime at 0 this removes one afterimage every frame.
        if(RemoveTime >= IntervalTime){
            Game.Instance.RemoveGhostEffect();
            RemoveTime = 0;
        }
        if(IsRun == false) return;
        _time += Time.deltaTime;
        if (_time >= 0.1f) {
            Create();
            _time = 0;
        }
    }
}
