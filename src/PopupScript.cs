using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示弹窗，显示一会儿后自动隐藏
/// </summary>
public class PopupScript : MonoBehaviour
{
    public static PopupScript Instance;

    [Header("提示文字")]
    public Text PopupText;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Hide();
    }

    //显示提示
    public void Show(string text)
    {
        CancelInvoke("Hide");
        PopupText.text = text;
        PopupText.gameObject.SetActive(true);
        Invoke("Hide", 2f);
    }

    void Hide()
    {
        PopupText.gameObject.SetActive(false);
    }
}
