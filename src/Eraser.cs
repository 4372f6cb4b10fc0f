/*
 * Ends the game as soon as the Role enters this trigger.
 */
using UnityEngine;

public class Eraser : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Role")
        {
            Game.Instance.GameOver();
        }
    }
}
