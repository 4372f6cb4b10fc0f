/*
 * Runs one play session of a side-scrolling runner on a Unity UI canvas. An intro chain moves a
 * pencil to draw a line and the character, then Update drives the loop: it scrolls pooled map
 * pieces left, lays new road, traps, obstacles and props ahead, and turns pointer drags into brush
 * strokes that spend a refilling ink count. GameState gates the per-frame work, and GameStart and
 * GamePause flip it together with the role's Rigidbody2D body type. CreateX is the shared spawn
 * cursor: spawning advances it by each piece's width and MoveMap pulls it back by the scroll step.
 * Many stages are chained through Invoke and InvokeRepeating by method-name strings, so renaming
 * those methods silently breaks the chain. In story mode, near the end distance a boundary
 * appears, and hitting it leads through a sprint, a flight and fading escape images.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so the most recently awakened Game is the one other scripts reach through this
	/// field.
	/// </summary>
	public static Game Instance;
	/// <summary>
	/// Stays true until story mode comes within 500 of LastGameDistance; after that Update only
	/// lays plain road blocks.
	/// </summary>
	bool IsRandomMap = true;
	private int Device;
	bool GameState;
	/// <summary>
	/// Canvas-local x where the next main map piece is placed, starting at ScreenLeft. Every
	/// DrawMap result added to it moves it right, and MoveMap moves it left by the same step the
	/// map scrolls.
	/// </summary>
	private float CreateX;
	/// <summary>
	/// Incremented by Revive each time the role comes back.
	/// </summary>
	[HideInInspector]
	public int CurrentReviveCount;
	[HideInInspector]
	public int MaxReviveCount = 2;
	
    [Header ("相机")]
    public Camera _Camera;
    [Header ("UI")]
    public GameObject GameUI;
    [Header ("跳过动画按钮")]
    public Button SkipAnimBtn;
    [Header ("倒计时")]
    public CountDown _CountDown;
    [Header ("角色")]
    public Role role;
    [Header ("影子")]
    public GameObject _Shadow;
    [Header ("纸上破洞")]
    public GameObject _Broken;
    [Header ("地图")]
    public GameObject Map;
    [Header ("背景")]
    public Image Bg;
    [Header ("遮罩")]
    public Image Mask;
    [Header ("超大能量槽")]
    public GameObject SkinIcon_BrushCapacity;
    [Header ("超强暴走模式")]
    public GameObject SkinIcon_Inv;
    [Header ("超强转换能力")]
    public GameObject SkinIcon_Conversion;
    [Header ("桌面")]
    public GameObject DesktopImg;
	[Header ("逃离后显示的第一张图")]
    public GameObject Flee0Img;
	[Header ("逃离后显示的第二张图")]
    public GameObject Flee1Img;
	[Header ("边界")]
    public GameObject BoundaryImg;
	[Header ("桌子背景")]
    public GameObject TableBgImg;
	[Header ("冲刺进度条")]
    public SprintScript _Sprint;
	[Header ("冲刺提示文本")]
    public GameObject SprintTipText;
    bool IsShowBoundary;
    bool IsShowShadow;
    bool IsShowBroken;
    bool IsShowTableBg;
    [Header ("橡皮檫")]
    public GameObject Eraser;
    [Header ("橡皮擦最前面位置")]
    public Transform EraserFontPosi;
    [Header ("橡皮檫最后面位置")]
    public Transform EraserBehindPosi;
    [Header ("橡皮檫最上面位置")]
    public Transform EraserUpPosi;
    [Header ("橡皮檫最下面位置")]
    public Transform EraserDownPosi;
    [Header ("暴走模式下橡皮檫的位置")]
    public Transform EraserInInvPosi;
    /// <summary>
    /// Eraser x step per frame in local units: +0.2 moves toward the front, and the negated value
    /// backs it off.
    /// </summary>
    const float MoveEraserSpeedNum = 0.2f;
    float MoveEraserSpeed = MoveEraserSpeedNum;
	/// <summary>
	/// Vertical bob of the eraser in local units per frame; MoveEraser flips its sign at the up and
	/// down anchors.
	/// </summary>
	const float MoveEraserMinSpeedNum = 1f;
    int EraserMoveDirection = 5;
	[Header ("铅笔")]
    public GameObject Pencil;
    [Header ("铅笔最上面位置")]
    public Transform PencilUpPosi;
    [Header ("铅笔最开始的位置")]
    public Transform PencilStartPosi;
    [Header ("铅笔划过的位置")]
    public Transform PencilEndPosi;
    bool IsMoveEraser;
	[Header ("画角色最开始的位置")]
    public Transform RoleStartPosi;
    [Header ("角色位置")]
    public Transform RoleCurrentPosi;
    [Header ("画角色结束的位置")]
    public Transform RoleEndPosi;
    bool IsRoleSurprised;
    /// <summary>
    /// Filled in Init with one colour, so InitBg's random pick always lands on that entry.
    /// </summary>
    List < Color > BgColors;
    
    
    bool PlayEraserSound;
    
    [Header ("重置按钮")]
    public Button ResetBtn;
    [Header ("暂停按钮")]
    public Button PauseBtn;
    [Header ("地图物品预制体")]
    public GameObject MapBlockPrefab;
    [Header ("陷阱Trap预制体")]
    public GameObject TrapPrefab;
    [Header ("陷阱Trap1预制体")]
    public GameObject Trap1Prefab;
    [Header ("陷阱Trap2预制体")]
    public GameObject Trap2Prefab;
    [Header ("有重力的障碍 TrapObs")]
    public GameObject TrapObsPrefab;
    [Header ("障碍预制体")]
    public GameObject ObstaclePrefab;
    [Header ("道具预制体")]
    public GameObject PropPrefab;
    [Header ("增加笔刷文字预制体")]
    public GameObject AddBrushTextPrefab;
    [Header ("距离文本预制体")]
    public DistanceTextObs _DistanceTextObs;
    /// <summary>
    /// Each pool list holds deactivated objects waiting for reuse. DrawMap takes from the front
    /// with RemoveAt(0), and RemoveMapBlock appends to the end. MapBlocks holds every live piece
    /// that MoveMap scrolls.
    /// </summary>
    List < GameObject > GhostPool = new List < GameObject > ();
    List < GameObject > GhostArr = new List < GameObject > ();
    List < GameObject > MapBlocks = new List < GameObject > ();
    List < GameObject > AddBushTextList = new List < GameObject > ();
    List < GameObject > MapBlocksPool = new List < GameObject > ();
    List < GameObject > TrapPool = new List < GameObject > ();
    List < GameObject > Trap1Pool = new List < GameObject > ();
    List < GameObject > Trap2Pool = new List < GameObject > ();
    List < GameObject > TrapObsPool = new List < GameObject > ();
    List < GameObject > ObstaclePool = new List < GameObject > ();
    List < GameObject > PropPool = new List < GameObject > ();
    List < GameObject > AddBrushTextPool = new List < GameObject > ();
    /// <summary>
    /// Holds the base block count computed in InitMap before it is tripled for the guide.
    /// </summary>
    private int MinBlocksCount;
    [Header ("增加笔刷文字容器")]
    public GameObject AddBrushTextContainer;
    /// <summary>
    /// Count of obstacle pieces on the map. RandomDrwMap and CreateRIP increase it and
    /// RemoveMapBlock decreases it. It caps obstacles against MaxObsNum.
    /// </summary>
    int CurrentScreenObsCount;
    [Header ("笔刷容器")]
    public GameObject BrushContainer;
    [Header ("笔刷")]
    public GameObject Brush;
    List < GameObject > Brushs = new List < GameObject > ();
    List < GameObject > BrushsPool = new List < GameObject > ();
    /// <summary>
    /// Ink gained per collected brush point, heart prop and obstacle hit, before AddBrush
    /// multiplies by Conversion.
    /// </summary>
    int BrushToBrushValue = 1;
    int HeartToBrushValue = 15;
    int ObsToBrushValue = 5;



    /// <summary>
    /// Y at which road pieces are laid; kept at 0 by Init.
    /// </summary>
    private float FloorPosiY;
    private float LastGameDistance;
    /// <summary>
    /// Distance score. MoveMap adds AddCurrentDistance each frame plus any rightward role movement,
    /// and the difficulty tables and story-end checks compare against it.
    /// </summary>
    private long CurrentDistance;
    private float GuideDistance;
    private int StarCount;
    private int NowUserBrushCount;
    /// <summary>
    /// Story-mode end distance, copied into LastGameDistance by Init.
    /// </summary>
    private float GameDistance = 29200;
    /// <summary>
    /// Distance gained per frame: 1 normally, 2 while sprinting. RoleCollisionBoundary sets all
    /// three to 0, which freezes the score.
    /// </summary>
    private int AddCurrentDistance = 1;
    private int MinAddCurrentDistance = 1;
    private int MaxAddCurrentDistance = 2;
    /// <summary>
    /// Maximum ink. InitLuckDrawData overwrites it from Base, and AddBrush caps SurBrushCount at
    /// it.
    /// </summary>
    private int BrushCount = 400;

    //增加笔刷
    [Header ("黑心图片")]
    public Image HeartImg;
    /// <summary>
    /// Ink left. Each drawn point costs one, and drawing stops at 0.
    /// </summary>
    private int SurBrushCount;
    [Header ("角色复活的位置")]
    public RectTransform RevivePosi;
    [Header ("游戏最后的复活位置")]
    public RectTransform LastRevivePosi;
    //超强转换能力
    int Conversion;
    //速度
    private float InvincibeTime = 10f;
    /// <summary>
    /// Speeds are negative because pieces move left by this many local units per frame.
    /// MapMoveSpeed is the step MoveMap applies. CurrentMoveSpeed is the normal tier and
    /// CurrentAddSpeed the boosted tier used by sprint and invincibility.
    /// </summary>
    float MapMoveSpeed = -3f;
    float MapMinMoveSpeed = -3f;
    float MapMaxMoveSpeed = -4f;
    float MapMinAddSpeed = -6f;
    float MapMaxAddSpeed = -7f;
    float CurrentMoveSpeed;
    float CurrentAddSpeed;
    bool IsPress;

    [HideInInspector]
    public float ScreenWidth;
    [HideInInspector]
    public float ScreenHeight;
    private float ScreenLeft;
    private float ScreenRight;
    private float ScreenTop;
    private float ScreenDown;
    /// <summary>
    /// Spacing in screen pixels between interpolated brush points in LerpDraw.
    /// </summary>
    float LerpDist = 10f;
    float DrawRoleTime;
    Vector2 MousePosi = Vector2.zero;
    float PeccilMoveSpeed = 0.1f;

    /// <summary>
    /// Sets the singleton in Awake so that other scripts can reach it from their own Start.
    /// </summary>
    void Awake () {
        Instance = this;
        
    }
    void Start () {
        Init ();
    }
    //初始化
    void Init () {
        // Order matters here. Screen bounds come first because CreateX and InitMap depend on them.
        // InitLuckDrawData runs before InitBursh so the starting ink uses the capacity read from
        // Base. InitMap lays road before the intro starts.
        AudioControl.Instance.StopMusic();
        // Sizes come from this object's RectTransform, so map coordinates are canvas units centred
        // on 0. For example, a width of 1024 gives ScreenLeft -512 and ScreenRight 512.
        ScreenWidth = GetComponent < RectTransform > ().sizeDelta.x;
        ScreenHeight = GetComponent < RectTransform > ().sizeDelta.y;
        ScreenLeft = -ScreenWidth / 2;
        ScreenRight = ScreenWidth / 2;
        ScreenTop = ScreenHeight / 2;
        ScreenDown = -ScreenHeight / 2;
        LastGameDistance = GameDistance;
        CurrentMoveSpeed = MapMinMoveSpeed;
        CurrentAddSpeed = MapMinAddSpeed;
        MapMoveSpeed = CurrentMoveSpeed;
        
        
        FloorPosiY = 0;
        CreateX = ScreenLeft;
        BgColors = new List<Color>();
        BgColors.Add(new Color(0.8039216f, 0.8039216f, 0.8039216f, 1));
        role.gameObject.SetActive(false);
        GameUI.SetActive(false);
        _DistanceTextObs.gameObject.SetActive(false);
        SprintTipText.SetActive(false);
        // Listeners are attached once per scene load; ResetGame reloads the scene rather than
        // rewiring them.
        ResetBtn.onClick.AddListener(ResetGame);
        PauseBtn.onClick.AddListener(ChangeGameState);
        SkipAnimBtn.onClick.AddListener(SkipAnim);
        InitBg();
        InitLuckDrawData();
        InitBursh();
        InitMap();
        GameBeforeStartAnim();
    }
    //游戏开始前动画
    private void GameBeforeStartAnim()
    {
        // Starts the intro chain. Each stage cancels its own repeat and starts the next: down,
        // WriteDown, across, Lift, up to role height, left to role start, WriteDown, draw role,
        // remove pencil, watch the eraser, then GameStart. SkipAnim cancels the whole chain.
        InvokeRepeating("VerticalMovePencil",0.5f,0.02f);
        Pencil.transform.position = PencilUpPosi.position;
    }
    /// <summary>
    /// 垂直移动铅笔到指定位置
    /// </summary>
    void VerticalMovePencil()
    {
        Vector2 PencilPosi = Pencil.transform.position;
        // Moves 0.1 world units per tick at 0.02 s ticks until the pencil reaches
        // PencilStartPosi's height.
        PencilPosi.y -= 0.1f;
        Pencil.transform.position = PencilPosi;
        if(PencilPosi.y <= PencilStartPosi.position.y)
        {
            CancelInvoke("VerticalMovePencil");

            // The horizontal stroke and its sound start only in WriteDown's callback, after the
            // pencil's press-down finishes.
            Pencil.GetComponent<PencilControl>().WriteDown(() =>
            {
                InvokeRepeating("HorizonalMovePencil", 0, 0.001f);
                AudioControl.Instance.PlaySound("DrawLine");
            });
        }
    }
    /// <summary>
    /// 水平移动铅笔
    /// </summary>
    void HorizonalMovePencil()
    {
        Vector2 PencilPosi = Pencil.transform.position;
        PencilPosi.x += 0.1f;
        Pencil.transform.position = PencilPosi;
        // The mask follows the pencil's x, so the area behind the pencil is revealed as the line
        // is drawn.
        Mask.transform.position = new Vector2(PencilPosi.x,0);
        if (PencilPosi.x >= PencilEndPosi.position.x)
        {
            CancelInvoke("HorizonalMovePencil");
            print("铅笔划线结束");
            Pencil.GetComponent<PencilControl>().Lift(()=>{
                InvokeRepeating("MovePencilToRoleV", 0.5f, 0.01f);
            });
            //最开始的遮罩面积加大，同时隐藏后面图片，这里执行关闭遮罩
            Mask.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 移动铅笔到角色垂直位置
    /// </summary>
    void MovePencilToRoleV()
    {
        Vector2 PencilPosi = Pencil.transform.position;
        PencilPosi.y += 0.1f;
        Pencil.transform.position = PencilPosi;
        // Rises 0.1 per 0.01 s tick until the pencil reaches the role's row.
        if(PencilPosi.y >= RoleCurrentPosi.position.y)
        {
            CancelInvoke("MovePencilToRoleV");
            InvokeRepeating("MovePencilToRoleH",0.5f,0.01f);
        }
    }
    /// <summary>
    /// 移动铅笔到角色水平位置
    /// </summary>
    void MovePencilToRoleH()
    {
        Vector2 PencilPosi = Pencil.transform.position;
        PencilPosi.x -= 0.1f;
        Pencil.transform.position = PencilPosi;
        if(PencilPosi.x <= RoleStartPosi.position.x)
        {
            CancelInvoke("MovePencilToRoleH");
            float Width = RoleStartPosi.GetComponent<RectTransform>().rect.width;
            // Snaps the pencil exactly to the role start, so the last 0.1 overshoot does not
            // offset the drawing.
            Pencil.transform.position = new Vector2(RoleStartPosi.position.x,RoleCurrentPosi.position.y);

            Pencil.GetComponent<PencilControl>().WriteDown(()=>{
                role.gameObject.SetActive(true);
                // The role is shown with whatever fillAmount its Image has, and PencilDrawRole
                // raises that fill step by step.
                role.transform.localPosition = RoleCurrentPosi.localPosition;
                AudioControl.Instance.PlaySound("DrawRole");
                InvokeRepeating("PencilDrawRole",0,0.02f);
            });
        }
    }

    /// <summary>
    /// 铅笔开始画人
    /// </summary>
    void PencilDrawRole()
    {
        Vector2 PencilPosi = Pencil.transform.position;
        PencilPosi.y += PeccilMoveSpeed;
        // The x step is one fiftieth of the role width, and the fill rises 0.02 per tick, so both
        // finish after about 50 ticks, about 1 s at 0.02 s intervals. Meanwhile y zigzags by
        // flipping PeccilMoveSpeed whenever it passes RoleStartPosi or RoleEndPosi height.
        PencilPosi.x += (RoleEndPosi.position.x-RoleStartPosi.position.x)/50;
        Pencil.transform.position = PencilPosi;
        if(PencilPosi.y > RoleStartPosi.position.y)
        {
            PeccilMoveSpeed = -PeccilMoveSpeed;
        }else if(PencilPosi.y < RoleEndPosi.position.y)
        {
            PeccilMoveSpeed = -PeccilMoveSpeed;
        }
        DrawRoleTime += 0.05f;
        role.GetComponent<Image>().fillAmount += 0.02f;
        if(PencilPosi.x >= RoleEndPosi.position.x)
        {
            CancelInvoke("PencilDrawRole");
            // Forces a full fill in case the 0.02 steps fall short of exactly 1 when x arrives.
            role.GetComponent<Image>().fillAmount = 1;
            Pencil.GetComponent<PencilControl>().Lift(()=>
            {
            });
            InvokeRepeating("RemovePencil", 0, 0.02f);
        }
    }
    /// <summary>
    /// 铅笔离开画布
    /// </summary>
    void RemovePencil()
    {
        Vector2 PencilPosi = Pencil.transform.position;
        PencilPosi.y += 0.1f;
        Pencil.transform.position = PencilPosi;
        if(PencilPosi.y >= PencilUpPosi.position.y)
        {
            Pencil.SetActive(false);
            CancelInvoke("RemovePencil");
            // Setting IsMoveEraser lets Update's MoveEraser slide the eraser in. BeforeMoveEraser
            // only watches its position.
            IsMoveEraser = true;
            InvokeRepeating("BeforeMoveEraser", 0.5f, 0.01f);
        }
    }
    /// <summary>
    /// 移动橡皮檫角色前移动
    /// </summary>
    void BeforeMoveEraser()
    {
        Vector2 m_EraserPosi = Eraser.transform.localPosition;
        // When the eraser is within 130 local units of its front position, the role reacts once,
        // music starts, and GameStart follows 0.2 s later. IsRoleSurprised keeps this from
        // repeating.
        if(!IsRoleSurprised && m_EraserPosi.x >= EraserFontPosi.localPosition.x - 130)
        {
            role.RoleSurprised();
            IsRoleSurprised = true;
            Invoke("GameStart",0.2f);
            PlayGameMusic();
        }
        if(!PlayEraserSound)
        {
            AudioControl.Instance.PlaySound("EraserSound");
            PlayEraserSound = true;
        }
        // The watcher ends when the eraser reaches the front, and from then on MoveEraser alone
        // decides its motion.
        if(m_EraserPosi.x >= EraserFontPosi.localPosition.x)
        {
            CancelInvoke("BeforeMoveEraser");
            return;
        }
        
    }

    //移动橡皮擦
    void MoveEraser()
    {
        // Update calls this every frame, paused or not. GamePause clears IsMoveEraser so the
        // eraser freezes until GameStart sets it again.
        if(!IsMoveEraser)
        {
            return;
        }
        Vector2 E_Posi = Eraser.transform.localPosition;
        // Bob: moves y by 5 per frame and reverses once it passes EraserUpPosi going up or
        // EraserDownPosi going down.
        E_Posi.y += EraserMoveDirection;
        if(EraserMoveDirection > 0)
        {
            if(E_Posi.y > EraserUpPosi.localPosition.y)
            {
                EraserMoveDirection = -EraserMoveDirection;
            }
        }else if(E_Posi.y < EraserDownPosi.localPosition.y)
        {
            EraserMoveDirection = -EraserMoveDirection;
        }
        E_Posi.x += MoveEraserSpeed;

        Vector2 RolePosi = role.GetComponent<Rigidbody2D>().transform.localPosition;
        //是否撞到边界
        if(IsCollisionBoundary && !IsTriggerBoundary)
        {
            MoveEraserSpeed = 0.4f;
        }else if(IsTriggerBoundary)
        {
            MoveEraserSpeed = MapMoveSpeed;
        }else if(E_Posi.x >= EraserFontPosi.localPosition.x)
        {
            MoveEraserSpeed = -MoveEraserSpeedNum;
        }else{
            bool d1 = role.GetInvincible();
            bool d2 = role.GetAddSpeedState();
            // While invincible or sprinting, it backs off as far as EraserInInvPosi and then
            // stops. Otherwise it stops at EraserBehindPosi, and if it is idle or retreating while
            // the role has been pushed left of x -50, it advances again at 0.2 per frame.
            if(d1 || d2)
            {
                if(MoveEraserSpeed < 0 && E_Posi.x <= EraserInInvPosi.localPosition.x)
                {
                    MoveEraserSpeed = 0;
                }
            }else{
                if(MoveEraserSpeed < 0 && E_Posi.x <= EraserBehindPosi.localPosition.x)
                {
                    MoveEraserSpeed = 0;
                }else if(MoveEraserSpeed <= 0 && RolePosi.x < -50f)
                {
                    MoveEraserSpeed = MoveEraserSpeedNum;
                }
            }
        }
        Eraser.transform.localPosition = E_Posi;
    }
    /// <summary>
    /// 游戏开始
    /// </summary>
    public void GameStart()
    {
        // GameUI stays hidden after a boundary hit so that only the sprint UI shows. The Dynamic
        // body type hands the role back to physics.
        SkipAnimBtn.gameObject.SetActive(false);
        if(!IsCollisionBoundary)
        {
            GameUI.SetActive(true);
        }
        _DistanceTextObs.gameObject.SetActive(true);
        PlayerControl.Instance.Show();
        IsMoveEraser = true;
        GameState = true;
        role.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
    }
    /// <summary>
    /// 游戏暂停
    /// </summary>
    public void GamePause()
    {
        // Resetting LastButtonDownTime to -1 stops a press before pausing and a press after
        // resuming from counting as a double-tap. Clearing IsPress ends the current stroke.
        LastButtonDownTime = -1;
        IsPress = false;
        IsMoveEraser = false;
        GameState = false;
        role.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
    }
    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver()
    {
        GamePause();
        // Pauses first so the map, eraser and input stop before the role's death and the over page
        // are shown.
        role.Die();
        OverPage.Instance.Show();
    }
    public void Revive()
    {
        CurrentReviveCount ++;
        // Cancels any invincibility countdown and restores the normal speed before the role
        // returns.
        InvincibeOver();
        MapMoveSpeed = CurrentMoveSpeed;
        // After a boundary hit the role revives where it stands, and the eraser is placed 300
        // units to its left with play resuming at once. Otherwise the role goes to RevivePosi and
        // play resumes after a 3-count. Ink is refilled in both cases.
        if(IsCollisionBoundary)
        {
            print("最后一次复活");
            Vector2 m_rolePosi = role.GetComponent<RectTransform>().localPosition;
            role.Revive(m_rolePosi);
            InitBursh();
            GameStart();
            Vector2 m_eraserPosi = Eraser.GetComponent<RectTransform>().localPosition;
            m_eraserPosi.x = m_rolePosi.x - 300;
            Eraser.GetComponent<RectTransform>().localPosition = m_eraserPosi;
        }else{
            role.Revive(RevivePosi.localPosition);
            InitBursh();
            _CountDown.StartCountDown(3, ()=>{
                GameStart();
            });
        } 
    }
    /// <summary>
    /// 改变游戏暂停状态
    /// </summary>
    void ChangeGameState()
    {
        // Used by the pause button and the Space key.
        if(GameState)
        {
            GamePause();
        }else{
            GameStart();
        }
    }
    /// <summary>
    /// 获取游戏状态
    /// </summary>
    /// <returns></returns>
    public bool GetGameState()
    {
        return GameState;
    }
    /// <summary>
    /// 重置游戏
    /// </summary>
    public void ResetGame()
    {
        // Reloading the scene rebuilds every field and pool through Awake and Start.
        Base.Instance.LoadScene("Game");
    }
    #region 动画相关

    /// <summary>
    /// 跳过动画
    /// </summary>
    private void SkipAnim()
    {
        print("跳过动画");
        // CancelInvoke with no name stops every pending Invoke and InvokeRepeating on this
        // component, which ends the intro chain wherever it is.
        CancelInvoke();
        role.ShowRole();
        IsMoveEraser = true;
        Mask.gameObject.SetActive(false);
        Pencil.GetComponent<PencilControl>().Stop();
        Pencil.SetActive(false);
        PlayGameMusic();
        GameStart();
    }
    /// <summary>
    /// 播放游戏音乐
    /// </summary>
    void PlayGameMusic()
    {
        AudioControl.Instance.StopSound();
        // Random.Range on ints excludes the upper bound, so the roll is 0 to 9. Values 6 to 9 (4
        // in 10) pick the first track, and the other 6 in 10 pick the second.
        if(Random.Range(0,10) > 5)
        {
            AudioControl.Instance.PlayMusic("Music_Wef");
        }
        else
        {
            AudioControl.Instance.PlayMusic("Music_HeroImmortal");
        }

    }

    #endregion

    #region 地图相关

    bool IsRunTrap0;
    bool IsRunTrap1;
    bool IsRunTrap2;
    int RunTrap2Count;
    int RunTrap2AllCount;
    int CurrentTrap2Count = 10;
    int AddTrap2Count = 5;
    int MaxTrap2Count = 50;
    bool CanRunTrap2 = true;
    float Trap2IntervalTime = 50f;
    bool IsRunTrapObs;
    float RunTrapObsCount;
    int RunTrapObsAllCount;
    int CurrentTrapObsCount = 5;
    int AddTrapObsCount = 2;
    int MaxTrapObsCount = 20;
    bool CanRunTrapObs = true;
    float TrapObsIntervalTime = 60f;
    Vector2 PencilDrawTrapObsStartPosi;
    Vector2 PencilDrawTrapObsPosi;
    Vector2 PencilDrawTrapObsEndPosi;
    GameObject TrapObsObj;
    float CurrentTrapObsSize;
    bool IsCreateTrapObsObj;
    float PencilDrawTrapObsMoveSpeed = 1.5f;

    /// <summary>
    /// 初始化背景
    /// </summary>
    void InitBg()
    {
        // The integer range excludes Count, so any index picked is valid.
        int C1 = Random.Range(0, BgColors.Count);
        Color C = BgColors[C1];
        Mask.color = C;
    }
    /// <summary>
    /// 初始化地图
    /// </summary>
    void InitMap()
    {
        HideSomeThing();
        // Lays enough road to cover the screen plus 5 blocks. For example, a width of 1024 gives
        // ceil(10.24)+5 = 16 blocks, tripled to 48 when the guide has not been completed, so the
        // guide has a longer start.
        int BlockNum = (int)Mathf.Ceil(ScreenWidth / 100f)+5;
        MinBlocksCount = BlockNum;
        if(!Base.Instance.GetGuideState())
        {
            BlockNum *= 3;
            GuideScript.Instance.InitGuide();
        }else{
            GuideScript.Instance.GuideOver();
        }
        for(int i = 0;i < BlockNum;i ++)
        {
            DrawMapRoad();
        }
    }

    /// <summary>
    /// 初始化幸运抽奖获得的物品
    /// </summary>
    void InitLuckDrawData()
    {
        //默认都不显示
        SkinIcon_BrushCapacity.SetActive(false);
        SkinIcon_Inv.SetActive(false);
        SkinIcon_Conversion.SetActive(false);
        // Capacity, invincibility length and the ink multiplier come from Base. Each icon is shown
        // only when the matching IsCancel check returns false.
        BrushCount = Base.Instance.GetBrushCapacity();
        InvincibeTime = Base.Instance.GetInvTime();
        Conversion = Base.Instance.GetConversion();
        if(!Base.Instance.IsCancelAddBrushCapacity())
        {
            SkinIcon_BrushCapacity.SetActive(true);
        }
        if(!Base.Instance.IsCancelAddInvTime())
        {
            SkinIcon_Inv.SetActive(true);
        }
        if(!Base.Instance.IsCancelAddConversion())
        {
            SkinIcon_Conversion.SetActive(true);
        }
    }

    /// <summary>
    /// 绘制地图物品
    /// </summary>
    /// <param name="_prefab">预制体</param>
    /// <param name="p">位置</param>
    /// <param name="size">宽度</param>
    private float DrawMap(GameObject _prefab, Vector2 p, float size = 0)
    {
        // Reuses a pooled object chosen by the prefab's name, or instantiates under Map when that
        // pool is empty or the name is unknown. DrawMap keys pools by prefab name while
        // RemoveMapBlock keys them by MapBlock.GetName(), so both sets of strings must stay in
        // step with the lists.
        GameObject obj = null;
        float m_speed = 5f;
        if (_prefab.name == "Block")
        {
            if (MapBlocksPool.Count > 0)
            {
                obj = MapBlocksPool[0];
                MapBlocksPool.RemoveAt(0);
                obj.SetActive(true);
            }
        }
        else if (_prefab.name == "trap")
        {
            if (TrapPool.Count > 0)
            {
                obj = TrapPool[0];
                TrapPool.RemoveAt(0);
                obj.SetActive(true);
            }
            // Trap pieces pass 100 to SetSize instead of the default 5.
            m_speed = 100f;
        }
        else if (_prefab.name == "trap1")
        {
            if (Trap1Pool.Count > 0)
            {
                obj = Trap1Pool[0];
                Trap1Pool.RemoveAt(0);
                obj.SetActive(true);
            }
        }
        else if (_prefab.name == "trap2")
        {
            if (Trap2Pool.Count > 0)
            {
                obj = Trap2Pool[0];
                Trap2Pool.RemoveAt(0);
                obj.SetActive(true);
            }
        }
        else if (_prefab.name == "trapObs")
        {
            if (TrapObsPool.Count > 0)
            {
                obj = TrapObsPool[0];
                TrapObsPool.RemoveAt(0);
                obj.SetActive(true);
            }
        }
        else if (_prefab.name == "Obstacle")
        {
            if (ObstaclePool.Count > 0)
            {
                obj = ObstaclePool[0];
                ObstaclePool.RemoveAt(0);
                obj.SetActive(true);
            }
        }
        else if (_prefab.name == "Prop")
        {
            if (PropPool.Count > 0)
            {
                obj = PropPool[0];
                PropPool.RemoveAt(0);
                obj.SetActive(true);
            }
        }
        if (obj == null)
        {
            obj = Instantiate(_prefab, Map.transform);
        }
        obj.GetComponent<RectTransform>().localPosition = p;
        // Every drawn piece joins MapBlocks so that MoveMap scrolls it and recycles it once it
        // leaves the left edge.
        MapBlocks.Add(obj);
        // A nonzero size is forced onto the piece. With size 0 the piece keeps its own width,
        // which is returned, so DrawMapRoad can advance CreateX by whatever width the block has.
        if (size != 0)
        {
            obj.GetComponent<MapBlock>().SetSize(size, m_speed);
        }
        else
        {
            size = obj.GetComponent<MapBlock>().GetWidth();
        }
        obj.GetComponent<MapBlock>().Init();
        return size;
    }
    /// <summary>
    /// 开始跑陷阱2
    /// </summary>
    void StartRunTrap2()
    {
        // Only one bullet-trap run at a time. CanRunTrap2 stays false until the cooldown that
        // StopRunTrap2 schedules.
        if(IsRunTrap2)
        {
            return;
        }
        IsRunTrap2 = true;
        RunTrap2Count = 0;
        RunTrap2AllCount = 0;
        CanRunTrap2 = false;
    }
    /// <summary>
    /// 停止跑陷阱2
    /// </summary>
    void StopRunTrap2()
    {
        // Each finished run makes the next one 5 longer, up to 50: 10, 15, ..., 50. A new run can
        // start only after the 50 s cooldown.
        CurrentTrap2Count += AddTrap2Count;
        if(CurrentTrap2Count > MaxTrap2Count)
        {
            CurrentTrap2Count = MaxTrap2Count;
        }
        IsRunTrap2 = false;
        Invoke("SetCanRunTrap2",Trap2IntervalTime);
    }
    /// <summary>
    /// 设置可以跑陷阱2
    /// </summary>
    void SetCanRunTrap2()
    {
        CanRunTrap2 = true;
    }
    /// <summary>
    /// 开始跑抛物线障碍
    /// </summary>
    void StartRunTrapObs()
    {
        // Only one pencil-obstacle run at a time; CanRunTrapObs stays false until StopRunTrapObs's
        // cooldown ends.
        if(IsRunTrapObs)
        {
            return;
        }
        IsRunTrapObs = true;
        RunTrap2Count = 0;
        RunTrapObsAllCount = 0;
        CanRunTrapObs = false;
    }
    /// <summary>
    /// 停止跑抛物线障碍
    /// </summary>
    void StopRunTrapObs()
    {
        // Runs grow by 2 per run and are capped at 20: 5, 7, ..., 19, 20. The cooldown is 60 s.
        CurrentTrapObsCount += AddTrapObsCount;
        if(CurrentTrapObsCount > MaxTrapObsCount)
        {
            CurrentTrapObsCount = MaxTrapObsCount;
        }
        IsRunTrapObs = false;
        Invoke("SetCanRunTrapObs",TrapObsIntervalTime);
    }
    /// <summary>
    /// 设置可以跑抛物线障碍
    /// </summary>
    void SetCanRunTrapObs()
    {
        CanRunTrapObs = true;
    }
    /// <summary>
    /// 铅笔绘制抛物线障碍位置
    /// </summary>
    /// <param name="TrapObsPosi"></param>
    void PencilDrawTrapObs(Vector2 TrapObsPosi)
    {
        //抛物线障碍大小
        CurrentTrapObsSize = Random.Range(50,80);
        // Size is an integer from 50 to 79. x is half of size minus 6; for example, size 66 gives
        // x 30. The start point is x left of and below the target, the end point is the target
        // itself, and the pencil enters from PencilUpPosi's height straight above the start.
        float x = (CurrentTrapObsSize - 6) / 2;
        //铅笔绘制障碍位置
        PencilDrawTrapObsPosi = TrapObsPosi;
        //铅笔开始绘制位置
        PencilDrawTrapObsStartPosi = new Vector2(TrapObsPosi.x-x,TrapObsPosi.y-x);
        //铅笔绘制结束位置
        PencilDrawTrapObsEndPosi = new Vector2(PencilDrawTrapObsStartPosi.x+x,PencilDrawTrapObsStartPosi.y+x);
        //铅笔开始绘制
        Pencil.SetActive(true);
        Pencil.GetComponent<RectTransform>().localPosition = new Vector2(PencilDrawTrapObsStartPosi.x,PencilUpPosi.localPosition.y);
        InvokeRepeating("PencilMoveToTrapObs", 0, 0.01f);
    }
    /// <summary>
    /// 铅笔移动到抛物线障碍位置
    /// </summary>
    void PencilMoveToTrapObs()
    {
        Vector2 PencilPosi = Pencil.GetComponent<RectTransform>().localPosition;
        // Descends one local unit per 0.01 s tick, and the obstacle is created only once the
        // pencil has pressed down.
        PencilPosi.y--;
        Pencil.GetComponent<RectTransform>().localPosition = PencilPosi;
        if(PencilPosi.y <= PencilDrawTrapObsStartPosi.y)
        {
            CancelInvoke("PencilMoveToTrapObs");
            Pencil.GetComponent<PencilControl>().WriteDown(()=>{
                CreateTrapObsObj();
                InvokeRepeating("PencilStartDrawTrapObs", 0.5f, 0.01f);
            });
        }
    }
    /// <summary>
    /// 创建绘制的抛物线障碍
    /// </summary>
    void CreateTrapObsObj()
    {
        //避免重复创建
        if(TrapObsObj != null)
        {
            return;
        }
        // Takes a pooled TrapObs or instantiates one. Unlike DrawMap, it does not add the object
        // to MapBlocks yet, so the object stays still while the pencil draws it.
        GameObject obj = null;
        if (TrapObsPool.Count > 0)
        {
            obj = TrapObsPool[0];
            TrapObsPool.RemoveAt(0);
            obj.SetActive(true);
        }
        if (obj == null)
        {
            obj = Instantiate(TrapObsPrefab, Map.transform);
        }
        obj.GetComponent<RectTransform>().localPosition = PencilDrawTrapObsPosi;
        obj.GetComponent<MapBlock>().Init();
        obj.GetComponent<MapBlock>().SetSize(CurrentTrapObsSize, 5f);
        //交给外部缓存
        TrapObsObj = obj;
    }
    /// <summary>
    /// 铅笔开始绘制抛物线障碍
    /// </summary>
    void PencilStartDrawTrapObs()
    {
        Vector2 PencilPosi = Pencil.GetComponent<RectTransform>().localPosition;
        // Each tick the pencil moves 0.5 right and 1.5 up or down, bouncing between start and end
        // height. The obstacle's fill rises 0.01 per tick, so drawing takes about 100 ticks.
        PencilPosi.x += .5f;
        PencilPosi.y += PencilDrawTrapObsMoveSpeed;
        if(TrapObsObj.GetComponent<TrapObs>().GetFill() < 1)
        {
            if((PencilDrawTrapObsMoveSpeed > 0 && PencilPosi.y > PencilDrawTrapObsEndPosi.y) || (PencilDrawTrapObsMoveSpeed < 0 && PencilPosi.y < PencilDrawTrapObsStartPosi.y))
            {
                PencilDrawTrapObsMoveSpeed = -PencilDrawTrapObsMoveSpeed;
            }
            TrapObsObj.GetComponent<TrapObs>().SetFill(.01f);
        }else{
            CancelInvoke("PencilStartDrawTrapObs");
            // Only once fully drawn is the obstacle handed to MapBlocks, so from here on it
            // scrolls and is recycled like any other piece.
            MapBlocks.Add(TrapObsObj);
            Pencil.GetComponent<PencilControl>().Lift(()=>{
                InvokeRepeating("RemoveDrawTrapObsPencil", 0.5f, 0.01f);
            });
        }
        Pencil.GetComponent<RectTransform>().localPosition = PencilPosi;
    }
    void RemoveDrawTrapObsPencil()
    {
        Vector2 PencilPosi = Pencil.GetComponent<RectTransform>().localPosition;
        PencilPosi.y ++;
        // Rises one unit per tick back to PencilUpPosi's height.
        if(PencilPosi.y >= PencilUpPosi.localPosition.y)
        {
            CancelInvoke("RemoveDrawTrapObsPencil");
            Pencil.SetActive(false);
            // Clearing these lets RandomDrwMap schedule the next pencil obstacle.
            TrapObsObj = null;
            IsCreateTrapObsObj = false;
        }
        Pencil.GetComponent<RectTransform>().localPosition = PencilPosi;
    }
    /// <summary>
    /// 制造地图
    /// </summary>
    void RandomDrwMap()
    {
        // Each call lays one main piece at CreateX and may add an obstacle and a prop at the same
        // x. Only the main piece advances CreateX.
        float p_UP = FloorPosiY;
        int lastActive = MapBlocks.Count;
        GameObject lastObj = MapBlocks[MapBlocks.Count - 1];
        float p_Now = CreateX;
        float p_left = CreateX;
        // Integer arguments, so the value is a whole number from 1 to 99.
        float RandomNum = Random.Range(1, 100);
        GameObject _prefab = null;
        float w = 0;
        Vector2 _Posi = new Vector2(p_Now, p_UP);

        // During a bullet-trap run, every 3 to 7 calls (a fresh threshold each call) a 50-wide
        // Trap2 replaces the road block. When the run's count reaches CurrentTrap2Count,
        // StopRunTrap2 follows 2 s later.
        if (IsRunTrap2 && RunTrap2AllCount <= 50)
        {
            RunTrap2Count++;
            if (RunTrap2Count >= Random.Range(3, 8))
            {
                RunTrap2AllCount++;
                _prefab = Trap2Prefab;
                w = 50;
                RunTrap2Count = 0;
                if(RunTrap2AllCount == CurrentTrap2Count)
                {
                    Invoke("StopRunTrap2",2f);
                }
            }
        }

        //铅笔绘制障碍
        if(IsRunTrapObs && !IsCreateTrapObsObj)
        {
            // During a pencil-obstacle run, and only while no drawing is in progress, a roll
            // against 1 to 14 decides when to start one. It is placed 150 to 299 units right of
            // the role, between 50 above the role and 50 below ScreenTop.
            RunTrapObsCount ++;
            if(RunTrapObsCount >= Random.Range(1, 15))
            {
                IsCreateTrapObsObj = true;
                RunTrapObsAllCount ++;
                RunTrapObsCount = 0;
                float rolePosx = role.GetComponent<RectTransform>().localPosition.x;
                float roleY = role.GetComponent<RectTransform>().localPosition.y;
                Vector2 TrapObsPosi = new Vector2(rolePosx+Random.Range(150,300),Random.Range(roleY+50f,ScreenTop-50));
                PencilDrawTrapObs(TrapObsPosi);

                if(RunTrapObsAllCount == CurrentTrapObsCount)
                {
                    StopRunTrapObs();
                }
            }
        }

        // Outside bullet runs, rolls 51 to 59 give a trap (9 in 99) once IsRunTrap0 is set, and
        // rolls 70 to 79 give a trap1 (10 in 99) once IsRunTrap1 is set and no pencil run is
        // active. Widths are random, up to ScreenWidth.
        if (RandomNum > 50 && !IsRunTrap2)
        {
            if (IsRunTrap0 && RandomNum > 50 && RandomNum < 60)
            {
                _prefab = TrapPrefab;
                w = Random.Range(100, ScreenWidth);
            }
            else if (IsRunTrap1 && RandomNum >= 70 && RandomNum < 80 && !IsRunTrapObs)
            {
                _prefab = Trap1Prefab;
                w = Random.Range(400, ScreenWidth);
            }
        }
        
        // With nothing special chosen the piece is a road block, 104 units wide.
        if (_prefab == null)
        {
            _prefab = MapBlockPrefab;
            w = 104;
        }
        if(!IsRunTrap2)
        {
            float H = ScreenTop-50;
            int HaveObsProbability = 85;
            int MaxObsNum = 2;
            // Difficulty table: the further along, the lower the threshold a 1 to 99 roll must
            // beat and the more obstacles may be on screen. For example, distance 3000 gives
            // threshold 70 and a cap of 3, so rolls 71 to 99 (29 in 99) add one. Below 1096 the
            // defaults are 85 and 2.
            if (CurrentDistance > 18250)
            {
                HaveObsProbability = 10;
                MaxObsNum = 10;
            }
            else if (CurrentDistance > 16425)
            {
                HaveObsProbability = 15;
                MaxObsNum = 7;
            }
            else if (CurrentDistance > 12775)
            {
                HaveObsProbability = 20;
                MaxObsNum = 7;
            }
            else if (CurrentDistance > 10220)
            {
                HaveObsProbability = 25;
                MaxObsNum = 6;
            }
            else if (CurrentDistance > 9490)
            {
                HaveObsProbability = 30;
                MaxObsNum = 6;
            }
            else if (CurrentDistance > 8760)
            {
                HaveObsProbability = 35;
                MaxObsNum = 6;
            }
            else if (CurrentDistance > 8030)
            {
                HaveObsProbability = 40;
                MaxObsNum = 5;
            }
            else if (CurrentDistance > 7300)
            {
                HaveObsProbability = 45;
                MaxObsNum = 5;
            }
            else if (CurrentDistance > 6570)
            {
                HaveObsProbability = 50;
                MaxObsNum = 5;
            }
            else if (CurrentDistance > 5840)
            {
                HaveObsProbability = 55;
                MaxObsNum = 4;
            }
            else if (CurrentDistance > 5110)
            {
                HaveObsProbability = 60;
                MaxObsNum = 4;
            }
            else if (CurrentDistance > 4380)
            {
                HaveObsProbability = 65;
                MaxObsNum = 4;
            }
            else if (CurrentDistance > 2920)
            {
                HaveObsProbability = 70;
                MaxObsNum = 3;
            }
            else if (CurrentDistance > 2555)
            {
                HaveObsProbability = 75;
                MaxObsNum = 3;
            }
            else if (CurrentDistance > 1095)
            {
                HaveObsProbability = 80;
            }
            if (CurrentScreenObsCount < MaxObsNum && Random.Range(1, 100) > HaveObsProbability)
            {
                Vector2 RandomObsPosi = _Posi;
                float RandomObsPosiY = 0;
                // The roll is 1 to 9, and 8 or 9 (2 in 9) give a random height below H. Otherwise
                // the obstacle sits 25 below the role's y, clamped at the floor.
                if (Random.Range(1, 10) > 7)
                {
                    RandomObsPosiY = Random.Range(0, H);
                }
                else
                {
                    RandomObsPosiY = role.GetComponent<RectTransform>().localPosition.y-25;
                }
                if (RandomObsPosiY < 0)
                {
                    RandomObsPosiY = 0;
                }
                RandomObsPosi.x = p_left;
                // On pieces wider than 200, the obstacle is shifted between 50 and w-100 units
                // into the piece.
                if (w > 200)
                {
                    RandomObsPosi.x += Random.Range(50, w - 100);
                }
                RandomObsPosi.y = RandomObsPosiY;
                CurrentScreenObsCount ++;
                DrawMap(ObstacleScript.Instance.Create(), RandomObsPosi, 50);
            }
        }
        // After distance 150 a prop appears when a 1 to 99 roll beats 90 (9 in 99), or beats 85
        // (14 in 99) beyond distance 10000.
        float x = 90;
        if(CurrentDistance > 10000)
        {
            x = 85;
        }
        if (CurrentDistance > 150 && Random.Range(1, 100) > x)
        {
            Vector2 RandomBlockPosi = _Posi;
            RandomBlockPosi.y = Random.Range(0, ScreenTop - 50);
            RandomBlockPosi.x = p_left;
            DrawMap(PropPrefab, RandomBlockPosi);
        }
        // Only the main piece's width advances the cursor.
        CreateX += DrawMap(_prefab, _Posi, w);
        
    }
    /// <summary>
    /// 创建RIP障碍
    /// </summary>
    void CreateRIP()
    {
        // The end obstacle goes at the right screen edge on the floor and counts toward
        // CurrentScreenObsCount like other obstacles.
        float p_UP = FloorPosiY;
        float p_Now = ScreenWidth / 2;
        Vector2 _Posi = new Vector2(p_Now, p_UP);
        CurrentScreenObsCount ++;
        DrawMap(ObstacleScript.Instance.CreateRIP(), _Posi, 50);
    }
    /// <summary>
    /// 绘制地图跑道
    /// </summary>
    void DrawMapRoad()
    {
        // Passes size 0 so the block keeps its own width, and that width moves CreateX on.
        float p_UP = FloorPosiY;
        float p_left = 0;
        p_left = CreateX;
        Vector2 _Posi = new Vector2(p_left, p_UP);
        CreateX += DrawMap(MapBlockPrefab, _Posi);
    }

    #endregion

    #region 镜头效果

	
    /// <summary>
    /// Set on the first boundary collision and never cleared in this class. It switches the eraser,
    /// input, revive and speed logic into the sprint phase.
    /// </summary>
    [HideInInspector]
    public bool IsCollisionBoundary;
    bool IsTriggerBoundary;
    [Header ("MoveMapText")]
    public Text MoveMapText;
    bool isRunTextObs;
    float LastRolePosiX;
    float ScreenDistance;
    /// <summary>
    /// 角色碰到边界
    /// </summary>
    public void RoleCollisionBoundary(float Speed)
    {
        
        //停下世界并暂停游戏
        if(!IsCollisionBoundary)
        {
            // The first collision freezes the world: music and buttons go away, invincibility
            // ends, the sprint bar appears, all speeds and distance gains drop to 0, and the game
            // pauses. Later calls skip this block.
            print("第一次碰撞");
            AudioControl.Instance.StopMusic();
            GameUI.SetActive(false);
            PlayerControl.Instance.HideBtn();
            InvincibeOver();
            _Sprint.Show();
            SprintTipText.SetActive(true);
            IsCollisionBoundary = true;
            CurrentMoveSpeed = 0;
            CurrentAddSpeed = 0;
            MapMoveSpeed = 0;
            AddCurrentDistance = 0;
            MaxAddCurrentDistance = 0;
            MinAddCurrentDistance = 0;
            GamePause();
        }
        // Each collision knocks the role back with a leftward force and shakes the camera. Once
        // the sprint bar is full, the paper hole appears and the boundary is triggered;
        // IsShowBroken lets this happen only once.
        role.GetComponent<Rigidbody2D>().AddForce(Vector2.left*200);
        AudioControl.Instance.PlaySound("Sound_Shot");
        if(_Sprint.GetValue() >= 1 && !IsShowBroken)
        {
            ShowBroken();
            AudioControl.Instance.PlaySound("Sound_Broken");
            Invoke("RoleTriggerBoundary",0);
        }
        ShakeCamera();
    }
    /// <summary>
    /// Shake settings. Only setShakeTime is read by ShakeCamera; ShakeIng uses its own 0.05 s step.
    /// </summary>
    public float shakeLevel = 3f;
    public float setShakeTime = 0.5f;
    public float shakeFps = 45f;
    float shakeDelta = 0.05f;
    bool isshakeCamera;
    float shakeTime;
    void ShakeCamera() {
        // Restarts the shake. Cancelling the pending stop and resetting the viewport first means
        // repeated hits extend the shake instead of stacking offsets.
        CancelInvoke("StopShakeCamera");
        StopShakeCamera();
        isshakeCamera = true;
        // Starting at setShakeTime, 0.5 by default, already meets ShakeIng's 0.05 s test, so the
        // first shaking frame offsets the viewport at once.
        shakeTime = setShakeTime;
        shakeDelta = 0.005f;
        // The stop comes after a fixed 0.5 s regardless of setShakeTime.
        Invoke("StopShakeCamera",0.5f);
    }
    void StopShakeCamera() {
		isshakeCamera = false;
        _Camera.rect = new Rect(0f, 0f, 1f,1f);    
    }
    void ShakeIng() {
        if (isshakeCamera) {
        // Every 0.05 s the camera viewport jumps to ±0.005 of its origin, alternating sign.
        shakeTime += Time.deltaTime;
        if (shakeTime >= 0.05f) {
            shakeTime = 0f;
            _Camera.rect = new Rect(shakeDelta, shakeDelta, 1f,1f);              
            shakeDelta = -shakeDelta;
        }
      }
      
    }
    public void RoleTriggerBoundary()
    {
        // Runs once. The role becomes Static and UpRole hands its motion to MoveRole's scripted
        // flight, while the map moves at the fastest tier, -4 per frame.
        if(IsTriggerBoundary)
        {
            return;
        }
        IsTriggerBoundary = true;
        HideSprint();
        GameUI.SetActive(false);
        PlayerControl.Instance.Hide();
        ShowShadow();
        role.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        UpRole = true;
        CurrentMoveSpeed = MapMaxMoveSpeed;
        CurrentAddSpeed = MapMaxAddSpeed;
        MapMoveSpeed = CurrentMoveSpeed;
        AudioControl.Instance.PlaySound("Sound_Flyby");
    }
	private void SetRunTextObs()
    {
        isRunTextObs = false;
    }
    

    #region 加速、减速
	private void SetMoveMapSpeed(float speed)
    {
        // The boosted speed is double the normal one, capped at -7. For example, -3.5 gives -7,
        // and -3.8 gives -7.6, clamped to -7. After a boundary hit both are held at 0.
        // Invincibility decides which tier becomes the live MapMoveSpeed.
        CurrentMoveSpeed = speed;
        CurrentAddSpeed = CurrentMoveSpeed*2;
        //撞墙后不加速
        if(IsCollisionBoundary)
        {
            CurrentMoveSpeed = 0;
            CurrentAddSpeed = 0;
        }
        if(CurrentAddSpeed < -7)
        {
            CurrentAddSpeed = -7;
        }
        if(!role.GetInvincible())
        {
            MapMoveSpeed = CurrentMoveSpeed;
        }else{
            MapMoveSpeed = CurrentAddSpeed;
        }
    }
    #endregion

    /// <summary>
    /// 地图移动
    /// </summary>
    void MoveMap()
    {
        // p_move is read once so every object moves by the same step this frame. CreateX is pulled
        // back by the same step at the end, so Update's spawn test sees where the laid map now
        // ends.
        float p_move = MapMoveSpeed;
        UpdateDistanceSpace += Time.deltaTime;
        Vector2 m_rolePosi = role.GetComponent<RectTransform>().localPosition;
        float RolePosiX = 0;
        // RolePosiX here is the role's x change since last frame, and 0 on the first frame.
        // Distance grows by AddCurrentDistance plus the truncated change unless the role moved
        // left by 1 or more. For example, a gain of 1 and a move of 2.7 add 3.
        if(LastRolePosiX != 0)
        {
            RolePosiX = m_rolePosi.x - LastRolePosiX;
        }
        LastRolePosiX = m_rolePosi.x;
        if(RolePosiX > -1)
        {
            CurrentDistance += (AddCurrentDistance+(long)RolePosiX);
        }
        if (UpdateDistanceSpace >= 0.1f && !IsCollisionBoundary)
        {
            // The story unlock check is throttled to once per 0.1 s and is skipped after a
            // boundary hit.
            UpdateDistanceSpace = 0f;
            //如果是剧情模式，就判断是否解锁当前皮肤
            if(Base.Instance.GameMode == Base.Story)
            {
                Base.Instance.IsUnlockDistance(CurrentDistance);
            }
        }
        ScreenDistance += AddCurrentDistance;
        float RealityDistance = ScreenDistance;
        _DistanceTextObs.Init(CurrentDistance.ToString());
        // ScreenDistance advances only by AddCurrentDistance. When it is within 1 of a multiple of
        // 500, isRunTextObs is set and then cleared 2 s later.
        if(RealityDistance >= 100)
        {
            if(RealityDistance%500 <= 1)
            {
                if(!isRunTextObs)
                {
                    isRunTextObs = true;
                    
                    Invoke("SetRunTextObs", 2f);
                }
            }
        }
        if (!GuideScript.Instance.RunState && CurrentDistance > GuideDistance && !Base.Instance.GetGuideState())
        {
            print("开始新手引导");
            GuideScript.Instance.StartGuide();
        }
		#region 制造障碍
        // Trap0 becomes available past distance 2920 and Trap1 past 8395, and both stay available.
        if (!IsRunTrap0 && CurrentDistance > 2920)
        {
            IsRunTrap0 = true;
        }
        if (!IsRunTrap1 && CurrentDistance > 8395)
        {
            IsRunTrap1 = true;
        }
        //15000米开始添加会喷子弹的障碍
        if (CanRunTrap2 && Random.Range(1, 100) > 40 && CurrentDistance > 15000 && CurrentDistance % 2000 == 0 && !IsRunTrapObs)
        {
            // Starts only beyond 15000, on a frame where the distance lands exactly on a multiple
            // of 2000, with a roll above 40 (59 in 99), off cooldown and with no pencil run
            // active.
            StartRunTrap2();
            //这个间隔会重复修改，所以，在后面结束子弹陷阱后加个间隔，不然，会出现计算不正确的事
        }
        else if(CanRunTrapObs && Random.Range(1, 100) > 50 && CurrentDistance >= 18000 && CurrentDistance % 2000 == 0 && !IsRunTrap2)
        {
            // Starts from 18000 on an exact multiple of 2000, with a roll above 50 (49 in 99), off
            // cooldown and with no bullet run active.
            StartRunTrapObs();
        }
        // Speed ladder. Each branch fires only while CurrentMoveSpeed is still at the tier below,
        // so the speed steps -3, -3.2, -3.5, -3.8, -4 as distance passes 5000, 7000, 10000 and
        // 15000. After a boundary hit SetMoveMapSpeed keeps the speeds at 0.
        if(CurrentDistance > 5000 && CurrentMoveSpeed >= -3)
        {
            float speed = -3.2f;
            SetMoveMapSpeed(speed);
        }else if(CurrentDistance > 7000 && CurrentMoveSpeed >= -3.2f)
        {
            float speed = -3.5f ;
            SetMoveMapSpeed(speed);
        }else if(CurrentDistance > 10000 && CurrentMoveSpeed >= -3.5f)
        {
            SetMoveMapSpeed(-3.8f);
        }else if(CurrentDistance > 15000 && CurrentMoveSpeed >= -3.8f)
        {
            SetMoveMapSpeed(-4);
        }

        #endregion
        if (Base.Instance.GameMode == Base.Story)
        {
			//快到第29200米时停止随机生成
            if (CurrentDistance >= LastGameDistance-500 && IsRandomMap)
            {
                // Within 500 of the end, random generation stops and only road is laid.
                IsRandomMap = false;
            }
			//快到29200米时显示边界
			if (CurrentDistance >= LastGameDistance-100 && !IsShowBoundary)
            {
                // Within 100 of the end, the end obstacle, boundary and table are placed once;
                // ShowBoundary sets IsShowBoundary, which blocks a repeat.
                CreateRIP();
                ShowBoundary();
                ShowTableBg();
            }
        }
        if (GuideScript.Instance.RunState)
        {
            GuideScript.Instance.Move(p_move);
        }
        //遍历所有物体并移动
        for (int i = MapBlocks.Count - 1; i >= 0; i--)
        {
            // Walks backward because RemoveMapBlock removes from MapBlocks. A piece is recycled
            // once it is more than 1.5 of its widths past ScreenLeft.
            GameObject block = MapBlocks[i];
            Vector2 m_Posi = block.GetComponent<RectTransform>().localPosition;
            m_Posi.x += p_move;
            block.GetComponent<RectTransform>().localPosition = m_Posi;
            if (m_Posi.x < ScreenLeft - block.GetComponent<MapBlock>().GetWidth() * 1.5f)
            {
                RemoveMapBlock(block);
            }
        }
        for (int i = 0; i < AddBushTextList.Count; i++)
        {
            // Add-ink labels follow the role's x instead of scrolling with the map.
            GameObject text = AddBushTextList[i];
            Vector2 m_Posi = text.GetComponent<RectTransform>().localPosition;
            m_Posi.x = m_rolePosi.x;
            text.GetComponent<RectTransform>().localPosition = m_Posi;
        }
        //笔刷
        for (int i = Brushs.Count - 1; i >= 0; i--)
        {
            GameObject brush = Brushs[i];
            Vector2 m_Posi = brush.GetComponent<RectTransform>().localPosition;
            m_Posi.x += p_move;
            brush.GetComponent<RectTransform>().localPosition = m_Posi;
            // Collected brush points are left alone here; uncollected ones are pooled once past
            // the left edge.
            if (!brush.GetComponent<Brush>().GetCollectState() && m_Posi.x < ScreenLeft)
            {
                RemovePoint(brush);
            }
        }
		//遍历所有残影
        for (int i = 0; i < GhostArr.Count; i++)
        {
            GameObject ghost = GhostArr[i];
            Vector2 m_Posi = ghost.GetComponent<RectTransform>().localPosition;
            // Ghost images scroll at half the map speed.
            m_Posi.x += p_move/2;
            ghost.GetComponent<RectTransform>().localPosition = m_Posi;
            if (m_Posi.x < ScreenLeft)
            {
                RemoveGhost(ghost);
            }
        }
        if (IsShowBoundary)
        {
            Vector2 m_Posi = BoundaryImg.GetComponent<RectTransform>().localPosition;
            m_Posi.x += p_move;
            BoundaryImg.GetComponent<RectTransform>().localPosition = m_Posi;
        }
        if (IsShowTableBg)
        {
            Vector2 m_tablePosi = TableBgImg.GetComponent<RectTransform>().localPosition;
            // The table image stops at ScreenLeft and its flag clears 0.5 s later. The return ends
            // this MoveMap call, so the broken image and CreateX are not moved on that frame.
            if(m_tablePosi.x <= ScreenLeft)
            {
                Invoke("SetShowTableBgFalse"
                ,0.5f);
                m_tablePosi.x = ScreenLeft;
                TableBgImg.GetComponent<RectTransform>().localPosition = m_tablePosi;
                return;
            }
            m_tablePosi.x += p_move;
            TableBgImg.GetComponent<RectTransform>().localPosition = m_tablePosi;
        }
        if (IsShowBroken)
        {
            Vector2 m_Posi = _Broken.GetComponent<RectTransform>().localPosition;
            m_Posi.x += p_move;
            _Broken.GetComponent<RectTransform>().localPosition = m_Posi;
        }

        //增加CreateX
        CreateX += p_move;
    }
    /// <summary>
    /// 停止移动桌面背景
    /// </summary>
    void SetShowTableBgFalse()
    {
        CancelInvoke("SetShowTableBgFalse");
        // Cancels any other pending calls of itself, since MoveMap may have scheduled one on each
        // frame the table sat at the edge.
        IsShowTableBg = false;
    }
    /// <summary>
    /// 删除地图物品
    /// </summary>
    /// <param name="obj"></param>
    void RemoveMapBlock(GameObject obj)
    {
        // Sorts the piece back into its pool by MapBlock.GetName(). An unknown name is only
        // deactivated and dropped from MapBlocks. TrapObs pieces are made Static and unrotated
        // because they fall and tumble under gravity while active.
        string m_name = obj.GetComponent<MapBlock>().GetName();
        if (m_name == "MapBlock")
        {
            MapBlocksPool.Add(obj);
        }
        else if (m_name == "Trap")
        {
            TrapPool.Add(obj);
        }
        else if (m_name == "Trap1")
        {
            Trap1Pool.Add(obj);
        }
        else if (m_name == "Trap2")
        {
            Trap2Pool.Add(obj);
        }
        else if (m_name == "TrapObs")
        {
            obj.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            obj.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,0);
            TrapObsPool.Add(obj);
        }
        else if (m_name == "Obstacle")
        {
            ObstaclePool.Add(obj);
            // Keeps CurrentScreenObsCount matched with the increments in RandomDrwMap and
            // CreateRIP.
            CurrentScreenObsCount --;
        }
        else if (m_name == "Prop")
        {
            PropPool.Add(obj);
        }
        MapBlocks.Remove(obj);
        obj.SetActive(false);
    }
    /// <summary>
    /// 拿到当前距离
    /// </summary>
    /// <returns></returns>
    public long GetGameDistance()
    {
        return CurrentDistance;
    }
    /// <summary>
    /// 获取星星数量
    /// </summary>
    /// <returns></returns>
    public int GetStarCount()
    {
        return StarCount;
    }
    /// <summary>
    /// 隐藏一些物体
    /// </summary>
    void HideSomeThing()
    {
        // Hides every end-sequence image at scene start; the Show methods turn them on later.
        _Broken.SetActive(false);
        _Shadow.SetActive(false);
        DesktopImg.SetActive(false);
        Flee0Img.SetActive(false);
        Flee1Img.SetActive(false);
        BoundaryImg.SetActive(false);
        TableBgImg.SetActive(false);
        IsShowBoundary = false;
    }
    /// <summary>
    /// 显示边界
    /// </summary>
    void ShowBoundary()
    {
        // The boundary goes at CreateX, the right end of the road laid so far, so it enters from
        // offscreen.
        BoundaryImg.SetActive(true);
        Vector2 m_Posi = BoundaryImg.transform.localPosition;
        m_Posi.x = CreateX;
        BoundaryImg.transform.localPosition = m_Posi;
        IsShowBoundary = true;
    }
    /// <summary>
    /// 显示影子
    /// </summary>
    void ShowShadow()
    {
        _Shadow.SetActive(true);
        // The shadow sits on the floor (y 0) under the role; MoveShadow keeps it there.
        _Shadow.transform.localPosition = new Vector2(role.transform.localPosition.x, 0);
        IsShowShadow = true;
    }
    /// <summary>
    /// 显示破损
    /// </summary>
    private void ShowBroken()
    {
        _Broken.SetActive(true);
        // The hole is placed where the role broke through and then scrolls with the map.
        _Broken.transform.localPosition = role.transform.localPosition;
        IsShowBroken = true;
    }
    /// <summary>
    /// 显示桌面背景
    /// </summary>
    private void ShowTableBg()
    {
        TableBgImg.SetActive(true);
        Vector2 m_Posi = TableBgImg.transform.localPosition;
        m_Posi.x = CreateX;
        TableBgImg.transform.localPosition = m_Posi;
        IsShowTableBg = true;
    }
    /// <summary>
    /// 逃出后奖励星星并开始显示逃出画面
    /// </summary>
    void ShowFlee()
    {
        // Escaping adds 20 stars to the run's count and saves the total to Base before the fades
        // begin.
        int StarNum = Instance.GetStarCount();
        StarNum += 20;
        Base.Instance.SetGameStarCount(StarNum);
        AudioControl.Instance.PlayMusic("Music_xingguangshanshan");
        Invoke("ShowFlee0",ShowFleeSpeed);
    }
    /// <summary>
    /// Delay in seconds between the escape stages.
    /// </summary>
    float ShowFleeSpeed = 2f;
    /// <summary>
    /// 显示逃出第一张背景
    /// </summary>
    void ShowFlee0()
    {
        Flee0Img.SetActive(true);
        Color C = Flee0Img.GetComponent<Image>().color;
        C.a = 0;
        Flee0Img.GetComponent<Image>().color = C;
        // Alpha rises 0.05 every 0.1 s, so each image takes 20 ticks, about 2 s, to become opaque.
        InvokeRepeating("Flee0ChangeColor",0,.1f);
    }

    /// <summary>
    /// Realtime of the last press, or -1 when there is none to pair with.
    /// </summary>
    float LastButtonDownTime = -1;

    /// <summary>
    /// 改变0显示的透明度
    /// </summary>
    void Flee0ChangeColor()
    {
        Color _Color = Flee0Img.GetComponent<Image>().color;
        _Color.a += 0.05f;
        Flee0Img.GetComponent<Image>().color = _Color;
        Color roleColor = role.GetComponent<Image>().color;
        // The role fades at 0.1 per tick, twice as fast as the image appears, and is hidden once
        // the image is opaque.
        roleColor.a -= 0.1f;
        role.GetComponent<Image>().color = roleColor;
        if(_Color.a >= 1)
        {
            TableBgImg.SetActive(false);
            role.gameObject.SetActive(false);
            CancelInvoke("Flee0ChangeColor");
            Invoke("ShowFlee1", ShowFleeSpeed);
        }
    }

    /// <summary>
    /// 显示逃出第二张图
    /// </summary>
    void ShowFlee1()
    {
        Flee1Img.SetActive(true);
        Color C = Flee1Img.GetComponent<Image>().color;
        C.a = 0;
        Flee1Img.GetComponent<Image>().color = C;
        InvokeRepeating("Flee1ChnageColor", 0, .1f);
    }

    /// <summary>
    /// 改变第二张图的显示度
    /// </summary>
    void Flee1ChnageColor()
    {
        Color _Color = Flee1Img.GetComponent<Image>().color;
        _Color.a += 0.05f;
        Flee1Img.GetComponent<Image>().color = _Color;
        if(_Color.a >= 1)
        {
            // Each image hides the previous one only after it has fully covered it.
            Flee0Img.SetActive(false);
            CancelInvoke("Flee1ChnageColor");
            Invoke("ShowDesktop", ShowFleeSpeed);
        }
    }

    /// <summary>
    /// 显示桌面
    /// </summary>
    void ShowDesktop()
    {
        DesktopImg.SetActive(true);
        Color C = DesktopImg.GetComponent<Image>().color;
        C.a = 0;
        DesktopImg.GetComponent<Image>().color = C;
        InvokeRepeating("DesktopChangeColor", 0, .1f);
    }

    /// <summary>
    /// 改变桌面的透明度
    /// </summary>
    void DesktopChangeColor()
    {
        Color _Color = DesktopImg.GetComponent<Image>().color;
        _Color.a += 0.05f;
        DesktopImg.GetComponent<Image>().color = _Color;
        if(_Color.a >= 1)
        {
            Flee1Img.SetActive(false);
            CancelInvoke("DesktopChangeColor");
        }
    }

    #endregion

    #region 绘制相关

    /// <summary>
    /// 鼠标按下
    /// </summary>
    void MouseClick()
    {
        //如果UI已经点击，直接忽略
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        // Ignored when the pointer is over UI. A second press within 0.25 s triggers a sprint
        // unless the role is already sprinting or invincible. During the boundary phase each press
        // fills the sprint bar. A press starts a new stroke at the pointer position.
        if (Input.GetMouseButtonDown(0))//点击0为左键
        {

            if(IsCollisionBoundary)
            {
                _Sprint.Add();
            }
			if (LastButtonDownTime != -1) 
            {
                float ClickTime = Time.realtimeSinceStartup;
                if (ClickTime - LastButtonDownTime < 0.25f && !role.GetAddSpeedState() && !role.GetInvincible()) 
                {
                    RoleAddSpeed();
                }
                LastButtonDownTime = ClickTime;
			}else{
				LastButtonDownTime = Time.realtimeSinceStartup;
			}
            IsPress = true;
            MousePosi = Input.mousePosition;
            NowUserBrushCount = 0;
        }
        if (Input.GetMouseButtonUp(0))//点击0为左键
        {
            IsPress = false;
        }
    }
    /// <summary>
    /// 触摸按下
    /// </summary>
    void TouchClick()
    {
        //如果UI已经点击，直接忽略
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        // Same handling as MouseClick but only for exactly one touch; with two or more fingers
        // nothing happens.
        if (Input.touchCount == 1)
        {
            if (Input.touches[0].phase == TouchPhase.Began)//按下
            {
                if(IsCollisionBoundary)
                {
                    _Sprint.Add();
                }
                if (LastButtonDownTime != -1)
                {
                    float ClickTime = Time.realtimeSinceStartup;
                    if (ClickTime - LastButtonDownTime < 0.25f && !role.GetAddSpeedState() && !role.GetInvincible())
                    {
                        RoleAddSpeed();
                    }
                    LastButtonDownTime = ClickTime;
                }
                else
                {
                    LastButtonDownTime = Time.realtimeSinceStartup;
                }
                IsPress = true;
                MousePosi = Input.touches[0].position;
                NowUserBrushCount = 0;
            }
            if (Input.touches[0].phase == TouchPhase.Ended)//抬起
            {
                IsPress = false;
            }
        }
    }
    /// <summary>
    /// 添加冲刺值
    /// </summary>
    public void AddSprint()
    {
        // In the boundary phase the game is paused, so the first sprint input resumes it and hides
        // the tip.
        if(!GameState)
        {
            SprintTipText.SetActive(false);
            AudioControl.Instance.PlayMusic("EraserSound");
            GameStart();
        }
        _Sprint.Add();
    }

    //帧率
    float DrawFP;
    /// <summary>
    /// 绘制
    /// </summary>
    void Draw()
    {
        //控制每一帧画的点数
        DrawFP += Time.deltaTime;
        // Runs at most about once per 0.03 s. Nothing is drawn unless a press is held, the pointer
        // moved since the last sample and ink remains. The new point is drawn first and the gap
        // from the previous sample is then filled.
        if (DrawFP <= .03f) return;
        DrawFP = 0f;
        Vector2 LastMousePosi = Vector2.zero;
        if (Device == 0)
        {
            if (!IsPress || Input.mousePosition == (Vector3)MousePosi || SurBrushCount <= 0)
            {
                return;
            }
            LastMousePosi = MousePosi;
            MousePosi = Input.mousePosition;
        }
        else
        {
            if (!IsPress || Input.touches[0].position == MousePosi || SurBrushCount <= 0)
            {
                return;
            }
            LastMousePosi = MousePosi;
            MousePosi = Input.touches[0].position;
        }
        DrawPoint(MousePosi);
        LerpDraw(LastMousePosi, MousePosi);
    }
    /// <summary>
    /// 画一个线，细分
    /// </summary>
    /// <param name="Last"></param>
    /// <param name="Now"></param>
    public void LerpDraw(Vector2 Last, Vector2 Now)
    {
        // Places points every LerpDist along the segment, starting one step from Last. For
        // example, a 35-pixel move gives points at 10, 20 and 30, and a move under 10 adds none.
        // Each point costs one ink.
        float Dist = Vector2.Distance(Now, Last);
        if (Dist < LerpDist) return;
        Vector2 Dir = (Now - Last).normalized;
        int Num = (int)(Dist / LerpDist);
        for (int i = 0; i < Num; ++i)
        {
            Vector2 NewPosi = Last + Dir * (float)(i + 1) * LerpDist;
            DrawPoint(NewPosi);
        }
    }
    public GameObject LastBrushObj;
    public float LastBrushAngle;
    /// <summary>
    /// 绘制一个点
    /// </summary>
    /// <param name="InputPosi">点所在位置</param>
    public void DrawPoint(Vector2 InputPosi)
    {
        //笔刷为0 不能绘制
        if (SurBrushCount <= 0)
        {
            return;
        }
        // The ink is spent before the point is placed. The screen position is converted with
        // Camera.main, so brush points live in world space while map pieces use canvas-local
        // positions.
        GameObject obj = null;
        if (BrushsPool.Count > 0)
        {
            obj = BrushsPool[0];
            BrushsPool.RemoveAt(0);
            obj.SetActive(true);
        }
        if (obj == null)
        {
            obj = Instantiate(Brush, BrushContainer.transform);
        }
        ReduBrush();
        Vector2 _Posi = (Vector2)Camera.main.ScreenToWorldPoint(InputPosi);
        obj.transform.position = _Posi;
        obj.GetComponent<Brush>().Init();
        // A pooled object already in Brushs is left where it is, and its ink is still spent.
        if (Brushs.Contains(obj))
        {
            print("已经有P");
            return;
        }
        float Angle = 0;
        if (LastBrushObj != null)
        {
            // Every point after the first is a 12x4 segment rotated to face the previous point: 90
            // minus GetAngle turns the bearing from up into an angle from the x axis.
            Angle = 90 - GetAngle(LastBrushObj.transform.position, _Posi);
            float w = 12f;
            obj.GetComponent<RectTransform>().sizeDelta = new Vector2(w, 4);
            obj.transform.rotation = Quaternion.Euler(0, 0, Angle);
            LastBrushAngle = Angle;
        }
        LastBrushObj = obj;
        Brushs.Add(obj);
    }

	
    /// <summary>
    /// 获取角度
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    private float GetAngle(Vector2 a, Vector2 b)
    {
        // Returns the bearing from a to b in degrees, clockwise from +y. Atan of x over y is
        // converted by the radians-to-degrees factor and then shifted by quadrant. For example,
        // (1,1) gives 45, (1,-1) gives -45+180 = 135, (-1,-1) gives 45-180 = -135, and (-1,1)
        // gives -45. The axis cases return fixed values first, which also avoids dividing by zero.
        b.x -= a.x;
        b.y -= a.y;
        float AngleOff = 0;
        if (b.x == 0 && b.y == 0)
        {
            return 0;
        }
        else if (b.x > 0 && b.y > 0)
        {
            AngleOff = 0;
        }
        else if (b.x > 0 && b.y == 0)
        {
            return 90;
        }
        else if (b.x > 0 && b.y < 0)
        {
            AngleOff = 180;
        }
        else if (b.x == 0 && b.y < 0)
        {
            return 180;
        }
        else if (b.x < 0 && b.y < 0)
        {
            AngleOff = -180;
        }
        else if (b.x < 0 && b.y == 0)
        {
            return -90;
        }
        else if (b.x < 0 && b.y > 0)
        {
            AngleOff = 0;
        }
        return Mathf.Atan(b.x / b.y) * 57.29578f + AngleOff;
    }
	
    /// <summary>
    /// 移除点
    /// </summary>
    /// <param name="point">点对象</param>
    void RemovePoint(GameObject point)
    {
        Brushs.Remove(point);
        // The Contains check keeps a point from entering the pool twice.
        if (!BrushsPool.Contains(point)) {
            BrushsPool.Add(point);
        }
        point.SetActive(false);
    }
    /// <summary>
    /// 清空所有绘制的线
    /// </summary>
    public void ClearLine()
    {
        // Walks backward because RemovePoint removes from Brushs.
        for (int i = Brushs.Count - 1; i >= 0; i--)
        {
            GameObject Temp = Brushs[i];
            RemovePoint(Temp);
       }

    }

    #endregion

    /// <summary>
    /// 删除残影
    /// </summary>
    /// <param name="ghost"></param>
    void RemoveGhost(GameObject ghost)
    {
        GhostPool.Add(ghost);
        GhostArr.Remove(ghost);
        ghost.SetActive(false);
    }

    /// <summary>
    ///影藏冲刺相关
    /// </summary>
    void HideSprint()
    {
        _Sprint.Hide();
    }
    bool UpRole;
    float UpRoleMoveXSpeed;
    float UpRoleSpeed = 1.5f;
    float ScaleSpeed = -0.002f;
    bool IsStopUpRole;
    float acceleration;
    float accelerationScale;
    /// <summary>
    /// 角色移动
    /// </summary>
    void MoveRole()
    {
        if (IsShowShadow)
        {
//影子移动跟随角色
            MoveShadow();
        }
        // Spins the role 12 degrees clockwise per frame whether or not it is flying.
        role.GetComponent<Rigidbody2D>().rotation += -12;
        //撞到之前初始判断
        Vector2 RolePosi = role.GetComponent<Rigidbody2D>().transform.localPosition;
        float RolePosiX = RolePosi.x;
        if(UpRole)
        {
            // Flight after the boundary: the role rises at 1.5 plus an acceleration growing by 0.1
            // per frame while the shadow shrinks, with the scale clamped to 0.2 through 1. Once
            // the boundary image has scrolled past ScreenLeft, it descends: the vertical speed and
            // shadow scaling flip, acceleration restarts and drops 0.15 per frame, and x drifts
            // 0.5 per frame.
            if(IsStopUpRole)
            {
                acceleration -= .15f;
                accelerationScale = .001f;
                
            }else{
                acceleration += .1f;
            }
            RolePosi.y += UpRoleSpeed+acceleration;
            RolePosi.x += UpRoleMoveXSpeed;
            role.GetComponent<Rigidbody2D>().transform.localPosition = RolePosi;
            //阴影缩小
            Vector2 ShadowScale = _Shadow.GetComponent<RectTransform>().localScale;
            float x = ShadowScale.x;
            x += ScaleSpeed+accelerationScale;
            if(x <= 0.2f)
            {
                x = 0.2f;
            }
            if(x > 1f)
            {
                x = 1;
            }
            _Shadow.GetComponent<RectTransform>().localScale = new Vector2(x,x);

            //判断是否停止角色向上
            if(!IsStopUpRole && BoundaryImg.GetComponent<RectTransform>().localPosition.x <= ScreenLeft)
            {
                IsStopUpRole = true;
                acceleration = 0;
                UpRoleMoveXSpeed = .5f;
                UpRoleSpeed = -UpRoleSpeed;
                ScaleSpeed = -ScaleSpeed;
            }

            // Touching the floor pauses the game, so Update stops calling MoveRole and this
            // landing runs once before ShowFlee follows 0.5 s later.
            if(RolePosi.y <= 0)
            {
                GamePause();
                role.SplashDown();
                _Shadow.SetActive(false);
                AudioControl.Instance.StopSound();
                AudioControl.Instance.PlaySound("Sputtering_01");
                Invoke("ShowFlee", 0.5f);
            }
            

        }else{
            // Outside flight, the role is held near x -100 to -80: pushed right when left of -100,
            // and braked by 0.2 velocity per frame when right of -80 and still moving right.
            if (RolePosiX < -100)
            {
                role.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 2f);
            }else if (RolePosiX > -80)
            {
                Vector2 RoleVelocity = role.GetComponent<Rigidbody2D>().velocity;
                if(RoleVelocity.x <= 0)
                {
                    return;
                }
                RoleVelocity.x -= 0.2f;
                role.GetComponent<Rigidbody2D>().velocity = RoleVelocity;
            }
        }
    }
    /// <summary>
    /// 影子移动
    /// </summary>
    void MoveShadow()
    {
        _Shadow.transform.localPosition = new Vector2(role.transform.localPosition.x, 0);
    }

    #region 道具效果
    /// <summary>
    /// 获取道具
    /// </summary>
    /// <param name="p"></param>
    /// <param name="PropId"></param>
    public void GetProp(GameObject p,int PropId)
    {
        // Props flagged UnRemove are only hidden; they stay in MapBlocks and are recycled later
        // when they scroll off.
        if(!p.GetComponent<Prop>().UnRemove)
        {
            RemoveMapBlock(p);
        }else{
            p.SetActive(false);
        }
        // PropId 0 gives ink. PropId 1 gives a star and invincibility: the boosted speed, a
        // retreating eraser, and a countdown restarted from InvincibeTime that ticks once per
        // second.
        if (PropId == 0)
        {
            GetBrushProp();
        }else if(PropId == 1)
        {
            StarCount ++;
            MapMoveSpeed = CurrentAddSpeed;
            MoveEraserSpeed = -1;
            CancelInvoke("LoseInvincibe");
            role.SetInvincible(true);
            CurrentInvincibeTime = InvincibeTime;
            InvokeRepeating("LoseInvincibe",0,1);
        }
        AudioControl.Instance.PlaySound("coin1");
    }
    //游戏中无敌倒计时
    float CurrentInvincibeTime = 0;
    /// <summary>
    /// 失去无敌状态
    /// </summary>
    void LoseInvincibe()
    {
        // While paused, ticks are ignored, so paused time does not use up invincibility.
        if(!GameState)
        {
            return;
        }
        CurrentInvincibeTime --;
        role.SetIntCountdown(CurrentInvincibeTime);
        if(CurrentInvincibeTime <= 0)
        {
            InvincibeOver();
        }
    }
    /// <summary>
    /// 失去无敌状态的接口
    /// </summary>
    void InvincibeOver()
    {
        // Ends invincibility and returns speed and distance gain to normal. Revive and the first
        // boundary hit also call it to clear any active boost.
        CancelInvoke("LoseInvincibe");
        role.SetInvincible(false);
        MapMoveSpeed = CurrentMoveSpeed;
        AddCurrentDistance = MinAddCurrentDistance;
    }
    /// <summary>
    /// 获得冲刺状态
    /// </summary>
    public void RoleAddSpeed()
    {
        // A sprint lasts 0.5 s. Another double-tap cancels the pending end and restarts the 0.5 s.
        MapMoveSpeed = CurrentAddSpeed;
        AddCurrentDistance = MaxAddCurrentDistance;
        MoveEraserSpeed = -1;
        CancelInvoke("RoleDispayAddSpeed");
        role.AddSpeed();
        Invoke("RoleDispayAddSpeed",0.5f);
    }
    /// <summary>
    /// 失去冲刺状态
    /// </summary>
    void RoleDispayAddSpeed()
    {
        // If invincibility started during the sprint, the boosted speed is kept and only the
        // role's sprint look ends.
        if(role.GetInvincible())
        {
            role.CancelAddSpeed(false);
            return;
        }
        MapMoveSpeed = CurrentMoveSpeed;
        AddCurrentDistance = MinAddCurrentDistance;
        role.CancelAddSpeed(true);
    }

	
    /// <summary>
    /// 获取笔刷道具
    /// </summary>
    public void GetBrushProp()
    {
        // The label shows the amount after Conversion, matching what AddBrush adds. For example,
        // Conversion 2 shows and adds 30 for a heart.
        ShowAddBrushText(HeartToBrushValue* Conversion);
        AddBrush(HeartToBrushValue);
    }
    /// <summary>
    /// 获取障碍物笔刷
    /// </summary>
    public void GetObstacle()
    {
        AudioControl.Instance.PlaySound("coin1");
        ShowAddBrushText(ObsToBrushValue* Conversion);
        AddBrush(ObsToBrushValue);
    }
    /// <summary>
    /// 显示增加笔刷文字
    /// </summary>
    /// <param name="v"></param>
    private void ShowAddBrushText(int v)
    {
        GameObject obj;
        if (AddBrushTextPool.Count > 0)
        {
            obj = AddBrushTextPool[0];
            AddBrushTextPool.RemoveAt(0);
            obj.SetActive(true);
        }
        else
        {
            obj = Instantiate(AddBrushTextPrefab, AddBrushTextContainer.transform);
        }
        // Labels appear 20 units above the role; MoveMap then keeps them at the role's x.
        Vector2 m_Posi = role.GetComponent<RectTransform>().localPosition;
        m_Posi.y += 20;
        obj.GetComponent<AddBrushText>().Show(m_Posi, v);
        AddBushTextList.Add(obj);
    }
    /// <summary>
    /// 隐藏增加笔刷文字
    /// </summary>
    /// <param name="obj"></param>
    public void HideAddBrushText(GameObject obj)
    {
        AddBushTextList.Remove(obj);
        obj.GetComponent<AddBrushText>().Clear();
        AddBrushTextPool.Add(obj);
    }

    /// <summary>
    /// 获取残影池里的对象
    /// </summary>
    public GameObject GetGhostPoolObj()
    {
        // Returns null when the pool is empty, so the caller has to create the ghost itself.
        if (GhostPool.Count > 0)
        {
            GameObject _Ghost = GhostPool[0];
            GhostPool.RemoveAt(0);
            _Ghost.SetActive(true);
            return _Ghost;
        }
        return null;
    }
    /// <summary>
    /// 添加残影
    /// </summary>
    public void AddGhostEffect(GameObject obj)
    {
        GhostArr.Add(obj);
    }
    /// <summary>
    /// 移除残影
    /// </summary>
    public void RemoveGhostEffect()
    {
        if (GhostArr.Count > 0)
        {
            // Each call fades every ghost by 0.1 alpha, so a fully opaque ghost needs about ten
            // calls. The loop walks backward because ChnageGhostColor may remove the current
            // entry.
            for (int i = GhostArr.Count - 1; i >= 0; i--)
            {
                GameObject obj = GhostArr[i];
                ChnageGhostColor(obj, i);
            }
        }
    }

    /// <summary>
    /// 残影颜色动画
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="index"></param>
    void ChnageGhostColor(GameObject obj, int index)
    {
        Color C = obj.GetComponent<Image>().color;
        C.a -= .1f;
        if (C.a <= 0)
        {
            GhostArr.Remove(obj);
            GhostPool.Add(obj);
            // Alpha is restored to 1 before pooling so a reused ghost starts opaque.
            C.a = 1;
            obj.GetComponent<Image>().color = C;
            obj.SetActive(false);
        }
        else
        {
            obj.GetComponent<Image>().color = C;
        }
    }
    #endregion

    #region 笔刷相关
    /// <summary>
    /// 初始化笔刷
    /// </summary>
    void InitBursh()
    {
        // Refills ink to capacity; called at scene start and on each revive.
        SurBrushCount = BrushCount;
        UpdateText_SurBrush();
    }
    /// <summary>
    /// 减少笔刷
    /// </summary>
    void ReduBrush()
    {
        // DrawPoint checks for ink before calling this, so the count does not go below 0 through
        // drawing. NowUserBrushCount counts points in the current stroke and is reset on each
        // press.
        SurBrushCount--;
        UpdateText_SurBrush();
        NowUserBrushCount ++;
    }
    /// <summary>
    /// 增加笔刷
    /// </summary>
    /// <param name="num"></param>
    public void AddBrush(int num)
    {
        // Adds num times Conversion, capped at BrushCount. For example, with a cap of 400, 395
        // plus 15 gives 400.
        SurBrushCount += num*Conversion;
        if (SurBrushCount > BrushCount)
        {
            SurBrushCount = BrushCount;
        }
        UpdateText_SurBrush();
    }
    /// <summary>
    /// 更新笔刷
    /// </summary>
    void UpdateText_SurBrush()
    {
        // The heart image's fill shows ink as a fraction of capacity, from 0 to 1.
        HeartImg.fillAmount = (float)SurBrushCount / (float)BrushCount;
    }
    /// <summary>
    /// 收集笔刷
    /// </summary>
    /// <param name="b"></param>
    public void CollectBursh(GameObject b)
    {
        // A collected point goes back to the pool and refunds one ink, multiplied by Conversion.
        RemovePoint(b);
        AddBrush(BrushToBrushValue);
    }

    #endregion

    #region 新手引导
    public void GuideClick()
    {
        // Input routing for the guide steps. Step 0 draws until the press is released, step 1 is
        // finished by a double-tap sprint, and steps 2 and 3 end on any press. Each press also
        // starts a new stroke.
        if(!GuideScript.Instance.Guide0Stop)
        {
            if (Device == 0)
            {
                MouseClick();
            }
            else
            {
                TouchClick();
            }
            Draw();
        }
        if(Input.GetMouseButtonUp(0) || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended))
        {
            if(GuideScript.Instance.Guide0State && !GuideScript.Instance.Guide0Stop)
            {
                GuideScript.Instance.StopGuide0();
            }
        }
        if (Input.GetMouseButtonDown(0)) //点击0为左键
        {
            if(GuideScript.Instance.Guide1State && !GuideScript.Instance.Guide1Stop)
            {
                if (LastButtonDownTime != -1)
                {
                    float ClickTime = Time.realtimeSinceStartup;
                    if (ClickTime - LastButtonDownTime < 0.25f && !role.GetAddSpeedState() && !role.GetInvincible())
                    {
                        if(!GuideScript.Instance.Guide1Stop)
                        {
                            GuideScript.Instance.StopGuide1();
                        }
                        RoleAddSpeed();
                    }
                    LastButtonDownTime = ClickTime;
                }
                else
                {
                    LastButtonDownTime = Time.realtimeSinceStartup;
                }
            }
            if(GuideScript.Instance.Guide2State && !GuideScript.Instance.Guide2Stop)
            {
                GuideScript.Instance.StopGuide2();
            }
            if(GuideScript.Instance.Guide3State && !GuideScript.Instance.Guide3Stop)
            {
                
                GuideScript.Instance.StopGuide3();
            }
            IsPress = true;
            MousePosi = Input.mousePosition;
            NowUserBrushCount = 0;
        }
    }

    float UpdateDistanceSpace;

    #endregion

    float ReviveBrushTime;

    void Update()
    {
        // Space toggles pause only after the intro has ended (skip button hidden) and while the
        // role is visible.
        if(Input.GetKeyDown(KeyCode.Space) && !SkipAnimBtn.gameObject.activeSelf && role.gameObject.activeSelf)
        {
            ChangeGameState();
        }
        //游戏开始前动画是否停止
        MoveEraser();

        // Ink regenerates by one unit (times Conversion) per second, and this runs even while the
        // game is paused.
        ReviveBrushTime += Time.deltaTime;
        if(ReviveBrushTime >= 1)
        {
            AddBrush(BrushToBrushValue);
            ReviveBrushTime = 0;
        }
        
        if (!GameState)
        {
            return;
        }
        #region 新手引导
        // Drawing runs only once the guide is finished or during guide steps 0 and 1; both device
        // branches call Draw.
        if ((Base.Instance.GetGuideState() || GuideScript.Instance.Guide0State || GuideScript.Instance.Guide1State))
        {
            //新手引导时一直绘制
            if(Device==0)
            {
                Draw();
            }else{
                Draw();
            }
            
        }
        // Order each frame: camera shake, map scroll and spawn rules, role motion, then new
        // pieces.
        ShakeIng();
        MoveMap();
        MoveRole();
        #region 绘制地图
        //不断的移动绘制地图，1024相机宽度，移动速度大于1024时开始创建
        if (CreateX < ScreenWidth * 1.5f)
        {
            // One piece is laid per frame while the map's right end is within 1.5 screen widths.
            // For example, a width of 1024 keeps laying until CreateX reaches 1536.
            if (IsRandomMap)
            {
                RandomDrwMap();
            }
            else
            {
                DrawMapRoad();
            }
        }
        #endregion
        #endregion
    }

}
