using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 菜单按钮点击
/// </summary>
public class ClickBtn : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// 点击菜单按钮
    /// </summary>
    public void OpenMenu()
    {
        // Opens the menu through the HUDScript singleton, which must exist in the scene.
        HUDScript.Instance.Show();
    }
}
