/*
 * Home screen. Start hides help, restarts the home music and wires the buttons. Each mode button
 * stores the chosen mode on Base, which the pause panel later reads to label the mode, and then
 * loads the Game scene.
 */
using UnityEngine;

public class Home : MonoBehaviour
{

    [Header("故事模式")]
    public UnityEngine.UI.Button StoryBtn;
    [Header("无尽模式")]
    public UnityEngine.UI.Button EndlessBtn;
    [Header("帮助按钮")]
    public UnityEngine.UI.Button HelpBtn;
    [Header("帮助面板")]
    public GameObject HelpPanel;
   
    void Start()
    {
        HideHelp();
        AudioControl.Instance.StopMusic();
        AudioControl.Instance.PlayMusic("Music_Tomorrow");

        this.StoryBtn.onClick.AddListener(StartStoryGame);
        this.EndlessBtn.onClick.AddListener(StartEndlessGame);
        this.HelpBtn.onClick.AddListener(ShowHelp);
        // The help panel is itself a button, so clicking anywhere on it closes it.
        this.HelpPanel.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(HideHelp);
    }

    //开始故事模式
    private void StartStoryGame(){
        Base.Instance.GameMode = Base.Story;
        LoadGame();
    }

    //开始无尽模式
    private void StartEndlessGame(){
        // Endless mode stays locked until Base reports Doodling0 unlocked; otherwise a popup
        // points the player to story mode.
        if(Base.Instance.GetDoodlingState(Base.Doodling0)){//如果解锁了第一个物体
            Base.Instance.GameMode = Base.Endless;
            LoadGame();
        }else{
            PopupScript.Instance.Show("先玩故事模式解锁一些图鉴吧~");
        }
        
    }

    private void ShowHelp(){
        AudioControl.Instance.PlaySound("Sound_pop");
        this.HelpPanel.SetActive(true);
    }

    private void HideHelp(){
        AudioControl.Instance.PlaySound("Sound_pop");
        this.HelpPanel.SetActive(false);
    }

    
    //开始游戏
    private void LoadGame(){
        Base.Instance.LoadScene("Game");
        
    }

}
