/*
 * Each click on the cat's Button shows the next of three dialogue lines; the click after the last
 * line hides the text and restarts from the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CatNPC : MonoBehaviour
{
    Button _btn;
    [Header("文字")]
    public Text _text;

    private string [] Texts = new string[] { "哈喽~我是瑾！", "我是官方认证第一个成功逃离纸世界的！", "你们也要加油哦~" };
    private int CurrentIndex;

    void Start()
    {
        _btn = GetComponent<Button>();
        _btn.onClick.AddListener(ClickCat);
        HideText();
    }

    void ClickCat()
    {
        if (CurrentIndex >= Texts.Length)
        {
            HideText();
            return;
        }
        string t = Texts[CurrentIndex];
        ShowText(t);
        CurrentIndex++;
    }

    void ShowText(string t)
    {
        _text.gameObject.SetActive(true);
        _text.text = t;
    }

    void HideText()
    {
        _text.gameObject.SetActive(false);
        // Resetting here makes the fourth click hide the text and the fifth show the first line
        // again.
        CurrentIndex = 0;
    }

}
