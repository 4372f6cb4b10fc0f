/*
 * End-of-run screen. Show offers a 3-second revive page when the run qualifies; otherwise it goes
 * straight to StopRevive. StopRevive plays the game-over sound, records best distance and awards
 * stars. The buttons revive, restart or go home, each hiding the screen first.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverPage : MonoBehaviour
{
    [Header("结算页面")]
    public GameObject SettlePage;

    [Header("复活页面")]
    public GameObject RevivePage;

    [Header("复活倒计时")]
    public Text ReviveTimeText;

    private int ReviveTime = 0;

    [Header("关闭复活")]
    public Button CloseRevive;

    [Header("复活按钮")]
    public Button ReviveBtn;

    [Header("再来一次")]
    public Button RestartBtn;

    [Header("回到首页")]
    public Button BackHomeBtn;

    [Header("行走距离")]
    public Text DistanceText;

    [Header("最远距离")]
    public Text MaxDistanceText;

    [Header("五角星数量")]
    public Text AddStarText;

    [Header("刷新纪录")]
    public GameObject NewResult;

    public static OverPage Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Hide();
        ReviveBtn.onClick.AddListener(ReviveRole);
        RestartBtn.onClick.AddListener(RestartGame);
        BackHomeBtn.onClick.AddListener(BackHome);
        CloseRevive.onClick.AddListener(StopRevive);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // All three must hold. For example, at distance 1200 with the revive cap reached but
        // IsCollisionBoundary true, and 1 revive stored in Base, the revive page shows.
        if (Game.Instance.GetGameDistance() > 1000 &&
            (Game.Instance.CurrentReviveCount < Game.Instance.MaxReviveCount || Game.Instance.IsCollisionBoundary) &&
            Base.Instance.GetReviveCount() > 0)
        {
            SettlePage.SetActive(false);
            RevivePage.SetActive(true);
            ReviveTime = 3;
            UpdateReviveTimeText();
            // The first tick comes after 1 s. The label reads 3, 2, 1, 0, and the settlement
            // follows after about 3 s.
            InvokeRepeating("HideRevive", 1, 1);
        }
        else
        {
            StopRevive();
        }
    }

    public void Hide()
    {
        CancelInvoke("HideRevive");
        gameObject.SetActive(false);
    }
    
    public void HideRevive()
    {
        ReviveTime--;
        UpdateReviveTimeText();
        if (ReviveTime <= 0)
        {
            StopRevive();
        }
    }

    private void StopRevive()
    {
        // Cancelling here keeps the settlement from running again when the close button is pressed
        // during the countdown.
        CancelInvoke("HideRevive");
        AudioControl.Instance.StopMusic();
        AudioControl.Instance.PlaySound("Sound_GameOver");
        RevivePage.SetActive(false);
        SettlePage.SetActive(true);

        long tmp_distance = Game.Instance.GetGameDistance();
        long MaxDistance;
        long OldMaxDistance;

        if (Base.Instance.GameMode == Base.Story)
        {
            MaxDistance = Base.Instance.GetStoryMaxDistance(tmp_distance, out OldMaxDistance);
        }
        else
        {
            MaxDistance = Base.Instance.GetEndlessMaxDistance(tmp_distance, out OldMaxDistance);
        }

        DistanceText.text = "本次距离" + tmp_distance + "cm";
        MaxDistanceText.text = "最远距离" + MaxDistance + "cm";
        int AddStar = Game.Instance.GetStarCount();
        // A new record adds 5 stars to those collected. For example, 7 collected becomes +12.
        if (tmp_distance > OldMaxDistance)
        {
            AddStar += 5;
            NewResult.SetActive(true);
        }
        else
        {
            NewResult.SetActive(false);
        }

        AddStarText.text = "+" + AddStar;
        // The earned amount is passed as a change. The luck draw passes negative costs to the same
        // setter.
        Base.Instance.SetGameStarCount(AddStar);
    }


    private void ReviveRole()
    {
        if (Base.Instance.GetReviveCount() > 0)
        {
            // Hide cancels the countdown first, so StopRevive cannot fire after the revive.
            Hide();
            Base.Instance.SetReviveCount(-1);
            Game.Instance.Revive();
        }
    }

    private void RestartGame()
    {
        Hide();
        Game.Instance.ResetGame();
    }

    private void BackHome()
    {
        Hide();
        Base.Instance.LoadScene("Home");
    }

    private void UpdateReviveTimeText()
    {
        ReviveTimeText.text = ReviveTime.ToString();
    }
}
