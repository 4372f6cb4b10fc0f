/*
 * Runs a scrolling tutorial. InitGuide places five step panels off to the right, StartGuide shows
 * them, and each Move call shifts them all by Speed. The first time a panel reaches
 * StartGuidePosi's x, the game pauses, hint text appears and, for most steps, a finger animation
 * repeats. Another caller resumes play through the matching StopGuide method. RunState is cleared
 * once the last panel has scrolled well off to the left.
 */
using UnityEngine;



public class GuideScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other scripts reach the tutorial through it.
    /// </summary>
    public static GuideScript Instance;


    //是否开始运行新手教程
    [HideInInspector]
    public bool RunState = false;
    //是否可以开始新手教程1
    [HideInInspector]
    public bool Guide0State = false;
    //停止移动
    [HideInInspector]
    public bool Guide0Stop = false;
    //是否可以开始新手教程2
    [HideInInspector]
    public bool Guide1State = false;
    //停止移动
    [HideInInspector]
    public bool Guide1Stop = false;
    //是否可以开始新手教程2_1
    [HideInInspector]
    public bool Guide1_1State = false;
    //停止移动
    [HideInInspector]
    public bool Guide1_1Stop = false;


    //是否可以开始新手教程3
    [HideInInspector]
    public bool Guide2State = false;
    //停止移动
    [HideInInspector]
    public bool Guide2Stop = false;
    //是否可以开始新手教程4
    [HideInInspector]
    public bool Guide3State = false;
    //停止移动
    [HideInInspector]
    public bool Guide3Stop = false;


    [Header("加速按钮")]
    public GameObject AddSpeedBtn;
    [Header("清除线条按钮")]
    public GameObject ClearLineBtn;


    [Header("引导文字")]
    public UnityEngine.UI.Text GuideText;
    [Header("引导1")]
    public GameObject Guide0;
    [Header("引导2")]
    public GameObject Guide1;
    [Header("引导2_1")]
    public GameObject Guide1_1;
    [Header("引导3")]
    public GameObject Guide2;
    [Header("引导4")]
    public GameObject Guide3;


    [Header("引导3道具")]
    public Prop Guide2Prop;
    [Header("引导4道具")]
    public Prop Guide3Prop;


    [Header("触发引导位置")]
    public Transform StartGuidePosi;
    [Header("引导1手指开始位置")]
    public Transform Guide0StartPosi;
    [Header("引导1手指结束位置")]
    public Transform Guide0EndPosi;


    [Header("手指0")]
    public GameObject Guide0Finger;
    [Header("手指1")]
    public GameObject Guide1Finger;
    [Header("手指1_1")]
    public GameObject Guide1_1Finger;
    [Header("手指2")]
    public GameObject Guide2Finger;
    //手指移动速度
    private float MoveVx;
    private float MoveVy;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        //设置手指起始位置
        Guide0Finger.transform.localPosition = this.Guide0StartPosi.localPosition;
        //计算手指移动速度
        Vector2 EndPosi = this.Guide0EndPosi.localPosition;
        Vector2 StartPosi = this.Guide0StartPosi.localPosition;
        // Time is dx/dy and both differences are divided by it, so each step runs along the path:
        // e.g. dx=200, dy=100 gives steps of 10 and 5. Equal y values divide by zero.
        float time = (EndPosi.x - StartPosi.x)/(EndPosi.y - StartPosi.y);
        // Crossing takes dx / MoveVx ticks, which equals time × 10, so at 0.1 s per tick the
        // finger crosses in time seconds: 2 s for the 200 by 100 example.
        MoveVx = (EndPosi.x - StartPosi.x) / time * 0.1f;
        MoveVy = (EndPosi.y - StartPosi.y) / time * 0.1f;
    }

    /// <summary>
    /// Hides both buttons so each appears only when its tutorial step reveals it. Lays the panels
    /// out at 1, 2, 2.2, 3 and 4 screen widths, so steady scrolling triggers them in that order,
    /// with the clear-button step soon after the speed-button step.
    /// </summary>
    public void InitGuide(){
        print("初始化");
        //先隐藏所有物体
        this.AddSpeedBtn.SetActive(false);
        this.ClearLineBtn.SetActive(false);
        Guide0Finger.SetActive(false);
        Guide1Finger.SetActive(false);
        Guide1_1Finger.SetActive(false);
        Guide2Finger.SetActive(false);
        Guide0.SetActive(false);
        Guide1.SetActive(false);
        Guide1_1.SetActive(false);
        GuideText.gameObject.SetActive(false);
        //部署位置
        Guide0.GetComponent<RectTransform>().localPosition = new Vector2(Game.Instance.ScreenWidth,0);
        Guide1.GetComponent<RectTransform>().localPosition = new Vector2(Game.Instance.ScreenWidth * 2,0);
        Guide1_1.GetComponent<RectTransform>().localPosition = new Vector2(Game.Instance.ScreenWidth * 2.2f,0);
        Guide2.GetComponent<RectTransform>().localPosition = new Vector2(Game.Instance.ScreenWidth * 3,50);
        Guide3.GetComponent<RectTransform>().localPosition = new Vector2(Game.Instance.ScreenWidth * 4,50);
        //初始化道具
        Guide2Prop.Init();
        Guide3Prop.Init();
    }

    /// <summary>
    /// Taken when no tutorial runs: both buttons are shown at once and the guide hints are hidden.
    /// </summary>
    public void GuideOver(){
        print("没有新手指导");
        this.AddSpeedBtn.SetActive(true);
        this.ClearLineBtn.SetActive(true);
        Guide0Finger.SetActive(false);
        Guide1Finger.SetActive(false);
        Guide1_1Finger.SetActive(false);
        Guide2Finger.SetActive(false);
        Guide0.SetActive(false);
        Guide1.SetActive(false);
        Guide1_1.SetActive(false);
        GuideText.gameObject.SetActive(false);
    }

    //开始新手教程
    public void StartGuide(){
        this.RunState = true;
        this.Guide0.SetActive(true);
        this.Guide1.SetActive(true);
        this.Guide1_1.SetActive(true);
        this.Guide2.SetActive(true);
        this.Guide3.SetActive(true);
    }

    /// <summary>
    /// Each StopGuideN undoes its trigger in Move: it hides the text, sets its Stop flag, resumes
    /// the game and ends that finger animation.
    /// </summary>
    public void StopGuide0(){
        GuideText.gameObject.SetActive(false);
        this.Guide0Stop = true;
        Game.Instance.GameStart();
        Guide0Finger.SetActive(false);
        this.CancelInvoke("Guide0MoveFinger");
    }

    public void StopGuide1(){
        GuideText.gameObject.SetActive(false);
        this.Guide1Stop = true;
        Game.Instance.GameStart();
        Guide1Finger.SetActive(false);
        this.CancelInvoke("Guide1MoveFinger");
    }

    public void StopGuide1_1(){
        GuideText.gameObject.SetActive(false);
        this.Guide1_1Stop = true;
        Game.Instance.GameStart();
        Guide1_1Finger.SetActive(false);
        this.CancelInvoke("Guide1_1MoveFinger");
    }

    /// <summary>
    /// Step 3 starts no repeating animation, so there is nothing to cancel; its finger is only
    /// hidden.
    /// </summary>
    public void StopGuide2(){
        GuideText.gameObject.SetActive(false);
        Guide2Finger.SetActive(false);
        this.Guide2Stop = true;
        Game.Instance.GameStart();
    }

    public void StopGuide3(){
        GuideText.gameObject.SetActive(false);
        this.Guide3Stop = true;
        Game.Instance.GameStart();
        // Only the last step reports completion to Base.
        Base.Instance.SetGuideState(true);
    }

    //移动指导0的手指
    private void Guide0MoveFinger(){
        Vector2 posi = Guide0Finger.transform.localPosition;
        posi.x += this.MoveVx;
        posi.y += this.MoveVy;
        Guide0Finger.transform.localPosition = posi;
        // Loops the finger: once it passes the end x it jumps back to the start, which assumes the
        // end lies to the right of the start.
        if(posi.x > Guide0EndPosi.localPosition.x){
            Guide0Finger.transform.localPosition = Guide0StartPosi.localPosition;
        }
    }

    private void Guide1MoveFinger(){
        // Pulses the finger scale by ScaleSpeed per 0.1 s tick. Starting at 1.0 it grows to about
        // 1.2, reverses, and shrinks to about 0.8. The value that reaches a bound is still applied
        // before the sign flips.
        float s = Guide1Finger.GetComponent<RectTransform>().localScale.x;
        s += ScaleSpeed;
        if(s >= 1.2f || s <= 0.8f){
            ScaleSpeed = -1 * ScaleSpeed;
        }
        Guide1Finger.GetComponent<RectTransform>().localScale = new Vector2(s,s);
    }

    private void Guide1_1MoveFinger(){
        float s = Guide1_1Finger.GetComponent<RectTransform>().localScale.x;
        // Shares ScaleSpeed with Guide1MoveFinger, so a reversal in either method also reverses
        // the other.
        s += ScaleSpeed;
        if(s >= 1.2f || s <= 0.8f){
            ScaleSpeed = -1 * ScaleSpeed;
        }
        Guide1_1Finger.GetComponent<RectTransform>().localScale = new Vector2(s,s);
    }

    /// <summary>
    /// Scrolls all five panels by Speed and tests each against StartGuidePosi's x; the exit test at
    /// the end implies leftward travel, so Speed is expected to be negative. A step triggers when
    /// its panel is at or left of that x: it pauses the game and shows its text and hint. The first
    /// three steps also start a finger animation after 0.5 s, repeating every 0.1 s.
    /// </summary>
    public void Move(float Speed){
        //获取指导1的位置
        Vector2 posi = Guide0.GetComponent<RectTransform>().localPosition;
        posi.x += Speed;
        //设置移动后的位置
        Guide0.GetComponent<RectTransform>().localPosition = posi;
        if(this.Guide0State == false && posi.x <= StartGuidePosi.GetComponent<RectTransform>().localPosition.x){
            Guide0State = true;
            Game.Instance.GamePause();
            Guide0Finger.SetActive(true);
            GuideText.text = "*用手指画出点线让球躲避障碍";
            GuideText.gameObject.SetActive(true);
            InvokeRepeating("Guide0MoveFinger",0.5f,0.1f);
        }
        //获取指导2的位置
        Vector2 posi1 = Guide1.GetComponent<RectTransform>().localPosition;
        posi1.x += Speed;
        //设置移动后的位置
        Guide1.GetComponent<RectTransform>().localPosition = posi1;
        if(this.Guide1State == false && posi1.x <= StartGuidePosi.GetComponent<RectTransform>().localPosition.x){
            Guide1State = true;
            Game.Instance.GamePause();
            // The speed button first becomes visible here, and the clear button at step 2_1.
            this.AddSpeedBtn.SetActive(true);
            Guide1Finger.SetActive(true);
            GuideText.text = "*点击 加速按钮 让球短暂加速\n*在球爬不上斜坡的时候可以试试加速哦\n*当球卡在某个障碍物下面也可以试试加速哦";
            GuideText.gameObject.SetActive(true);
            InvokeRepeating("Guide1MoveFinger",0.5f,0.1f);
        }

        //获取指导2_1的位置
        Vector2 posi11 = Guide1_1.GetComponent<RectTransform>().localPosition;
        posi11.x += Speed;
        //设置移动后的位置
        Guide1_1.GetComponent<RectTransform>().localPosition = posi11;
        if(this.Guide1_1State == false && posi11.x <= StartGuidePosi.GetComponent<RectTransform>().localPosition.x){
            Guide1_1State = true;
            Game.Instance.GamePause();
            this.ClearLineBtn.SetActive(true);
            Guide1_1Finger.SetActive(true);
            GuideText.text = "*点击 清除按钮 可以清除所画的线\n*清除的线不会被转换为能量\n*当球被自己画的线挡住的时候可以试试清除掉哦";
            GuideText.gameObject.SetActive(true);
            InvokeRepeating("Guide1_1MoveFinger",0.5f,0.1f);
        }

        //获取指导2的位置
        Vector2 posi111 = Guide2.GetComponent<RectTransform>().localPosition;
        posi111.x += Speed;
        //设置移动后的位置
        Guide2.GetComponent<RectTransform>().localPosition = posi111;
        if(this.Guide2State == false && posi111.x <= StartGuidePosi.GetComponent<RectTransform>().localPosition.x){
            Guide2State = true;
            Guide2Finger.SetActive(true);
            Game.Instance.GamePause();
            GuideText.text = "*画线会消耗能量\n*爱心可以转换为能量\n*球可以将碰到的线回收转换为能量\n*注意!能量槽能量耗尽就画不了线哦！";
            GuideText.gameObject.SetActive(true);
        }

        //获取指导3的位置
        Vector2 posi1111 = Guide3.GetComponent<RectTransform>().localPosition;
        posi1111.x += Speed;
        //设置移动后的位置
        Guide3.GetComponent<RectTransform>().localPosition = posi1111;
        if(this.Guide3State == false && posi1111.x <= StartGuidePosi.GetComponent<RectTransform>().localPosition.x){
            Guide3State = true;
            Game.Instance.GamePause();
            GuideText.text = "*五角星可以让球暴走\n*暴走过程中球可以将碰到的障碍涂鸦转换为能量";
            GuideText.gameObject.SetActive(true);
        }

        //当指导3向左移出一个屏幕宽度
        if(posi1111.x < -Game.Instance.ScreenWidth){
            print("停止新手教程了");
            this.RunState = false;
        }
    }

    //手指缩放速度
    private float ScaleSpeed = 0.1f;
}
