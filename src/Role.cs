/*
 * Holds the player character's visible state and flags. These are a brief surprise marker,
 * invincibility with a countdown text that follows the character, a speed-up state with a ghost
 * effect and forces, death, revival and a splash-down look. Other code toggles these states
 * through the public methods and reads them back with GetInvincible and GetAddSpeedState. Turning
 * either state off is delayed by Invoke, so a flag can stay true briefly after it is switched off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Role : MonoBehaviour
{
    //surprised UI
    [Header("感叹号")]
    public GameObject Surprised;

    //角色无敌倒计时
    [Header("角色无敌倒计时")]
    public Text RoleInvTimeText;

    //溅落图片
    [Header("溅落")]
    public Sprite SplashDownSprite;

    //是否有道具无敌状态
    private bool Invincible;

    //是否处于加速状态
    private bool AddSpeedState;

    // Use this for initialization
    void Start()
    {
        Surprised.SetActive(false);
        RoleInvTimeText.gameObject.SetActive(false);
    }

    //角色触发惊讶
    public void RoleSurprised()
    {
        Surprised.SetActive(true);

        // The marker is shown for 0.2 s, then hidden again.
        Invoke("HideRoleSurprised", 0.2f);
    }

    //角色隐藏惊讶
    private void HideRoleSurprised()
    {
        Surprised.SetActive(false);
    }

    //复活时候显示角色
    public void ShowRole()
    {
        this.gameObject.SetActive(true);
        Surprised.SetActive(false);
        // Resets the fill to 1 so the character shows whole again on revival.
        GetComponent<Image>().fillAmount = 1;
    }

    //碰撞
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //刷子
        if (collision.gameObject.tag == "Brush")
        {
            collision.gameObject.GetComponent<Brush>().Collect();
        }
    }

    //死亡
    public void Die()
    {
        this.gameObject.SetActive(false);
    }

    //复活
    public void Revive(Vector2 revivePosi)
    {
        this.gameObject.SetActive(true);
        this.gameObject.GetComponent<RectTransform>().localPosition = revivePosi;
    }

    //获取无敌状态
    public bool GetInvincible()
    {
        return Invincible;
    }

    //设置无敌状态
    public void SetInvincible(bool state)
    {
        if (state)
        {
            Invincible = state;
            // Cancels any pending DisableInvincible from an earlier switch-off, so that it cannot
            // end this new invincibility early.
            CancelInvoke("DisableInvincible");
            //开始残影
            GetComponent<GhostEffect>().StartRun();
        }
        else
        {
            //停止残影
            GetComponent<GhostEffect>().StopRun();
            // Invincible stays true for one more second after switch-off, while the countdown text
            // hides at once.
            Invoke("DisableInvincible", 1);
        }

        RoleInvTimeText.gameObject.SetActive(state);
    }

    //关闭无敌
    private void DisableInvincible()
    {
        Invincible = false;
    }

    //设置无敌倒计时
    public void SetIntCountdown(float t)
    {
        Color color = new Color(0.6666667f, 0.6666667f, 0.6666667f, 1);

        // Values of 3 or below turn the text dark red, and anything higher stays grey.
        if (t <= 3)
        {
            color = new Color(0.5882353f, 0, 0, 1f);
        }

        RoleInvTimeText.GetComponent<Text>().color = color;

        RoleInvTimeText.text = t.ToString();
    }

    //加速
    public void AddSpeed()
    {
        SetAddSpeedState(true);
        //开始残影
        GetComponent<GhostEffect>().StartRun();
        //加速
        if (GetComponent<Rigidbody2D>().transform.localPosition.x < -0.5)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * 5);
        }

        if (Game.Instance.IsCollisionBoundary)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * 200);
        }
    }

    //取消加速
    public void CancelAddSpeed(bool flag = true)
    {
        // With flag true the ghost effect stops and the state clears 0.5 s later. With flag false
        // the state clears at once, but the ghost effect keeps running.
        if (flag)
        {
            //停止残影
            GetComponent<GhostEffect>().StopRun();
            //关闭加速状态
            Invoke("SetAddSpeedStateToFalse", 0.5f);
        }
        else
        {
            SetAddSpeedState(false);
        }
    }

    //设置加速状态 为假
    private void SetAddSpeedStateToFalse()
    {
        SetAddSpeedState(false);
    }

    //设置加速状态
    private void SetAddSpeedState(bool v = false)
    {
        AddSpeedState = v;
    }

    //获取加速状态
    public bool GetAddSpeedState()
    {
        return AddSpeedState;
    }

    //溅落
    public void SplashDown()
    {
        GetComponent<Image>().sprite = SplashDownSprite;
        GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
        GetComponent<RectTransform>().sizeDelta = new Vector2(120, 120);
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the countdown text over the character while Invincible is true, including the
        // extra second after switch-off.
        if (GetInvincible())
        {
            Vector2 posi = GetComponent<RectTransform>().localPosition;
            RoleInvTimeText.GetComponent<RectTransform>().localPosition = posi;
        }
    }
}
