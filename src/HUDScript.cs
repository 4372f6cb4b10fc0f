/*
 * Pause panel. Show pauses Game and labels the current mode, Continue hides the panel and resumes,
 * and Back Home hides it, resuming, before loading the Home scene.
 */
using UnityEngine;

public class HUDScript : MonoBehaviour
{
    public static HUDScript Instance;
    [Header("继续游戏")]
    public UnityEngine.UI.Button Btn_Continue;
    [Header("回到首页")]
    public UnityEngine.UI.Button Btn_BackHome;

    [Header("游戏模式文本")]
    public UnityEngine.UI.Text GameModeText;


    void Awake(){
        Instance = this;
    }
    void Start()
    {
        // Hiding at start also plays the pop sound and, when Game exists, calls GameStart.
        Hide();
        Btn_Continue.onClick.AddListener(Hide);
        Btn_BackHome.onClick.AddListener(BackHome);
    }
    //隐藏HUD
    private void Hide(){
        AudioControl.Instance.PlaySound("Sound_pop");
        this.gameObject.SetActive(false);
        if(Game.Instance != null){
            Game.Instance.GameStart();
        }
    }
    public void Show(){
        AudioControl.Instance.PlaySound("Sound_pop");
        this.gameObject.SetActive(true);
        // When Game.Instance is null there is nothing to pause or label, so the mode text is
        // hidden instead.
        if(Game.Instance != null){
            Game.Instance.GamePause();
            this.GameModeText.gameObject.SetActive(true);
            if(Base.Instance.GameMode == Base.Story){
                this.GameModeText.text = "故事模式";
            }else{
                this.GameModeText.text = "无尽模式";
            }
        }else{
            this.GameModeText.gameObject.SetActive(false);
        }
        
    }

    private void BackHome(){
        this.Hide();
        Base.Instance.LoadScene("Home");
    }
}
