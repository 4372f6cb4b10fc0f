/*
 * Keeps this GameObject alive across scene loads, starting from Start.
 */
using UnityEngine;

/// <summary>
/// 脚本不销毁
/// </summary>
public class DontDestory : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
