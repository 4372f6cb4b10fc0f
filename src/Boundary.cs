/*
 * Reports the Role to Game: once when it first stays in this trigger, and on every solid
 * collision, passing -1.
 */
using UnityEngine;

/// <summary>
/// 区域触发
/// </summary>
public class Boundary : MonoBehaviour
{
    bool IsStay;
    bool IsCollison;

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Latched after the first report, so later stays send nothing.
        if (IsStay)
        {
            return;
        }
        if (collision.tag == "Role")
        {
            IsStay = true;
            Game.Instance.RoleTriggerBoundary();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Role")
        {
            Game.Instance.RoleCollisionBoundary(-1f);
        }
    }
}
