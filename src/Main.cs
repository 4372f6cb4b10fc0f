/*
 * Waits one second after start, then loads the Home scene through Base.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
    void Start()
    {
        Invoke("LoadHome",1f);
    }

    void LoadHome()
    {
        Base.Instance.LoadScene("Home");
    }
}
