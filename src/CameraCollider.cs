/*
 * Surrounds the view's left, right and bottom with one-unit-thick triggers placed from the
 * viewport point (1.2, 1.2), and ends the game when the Role enters any of them.
 */
using UnityEngine;

public class CameraCollider : MonoBehaviour
{

    void Start()
    {
        // Offsets are local to this object; e.g. if the point maps to (6,4), the side boxes sit at
        // x=±6 with height 10, and the bottom box is 12 wide at y=-4.
        Vector2 viewRange = Camera.main.ViewportToWorldPoint(new Vector2(1.2f,1.2f));
        float leftW = viewRange.x;
        float leftH = viewRange.y;
        float rightW = viewRange.x * 2;
        float rightH = viewRange.y * 2;
        BoxCollider2D L = gameObject.AddComponent<BoxCollider2D>();
        L.size = new Vector2(1, rightH + 2);
        L.offset  = new Vector2(-leftW, 1);
        L.isTrigger = true;
        BoxCollider2D R = gameObject.AddComponent<BoxCollider2D>();
        R.size = new Vector2(1, rightH + 2);
        R.offset = new Vector2(leftW, 1);
        R.isTrigger = true;
        BoxCollider2D B = gameObject.AddComponent<BoxCollider2D>();
        B.size = new Vector2(rightW, 1);
        B.offset = new Vector2(0, -leftH);
        B.isTrigger = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Role")
        {
            print("玩家掉出外面了");
            Game.Instance.GameOver();
        }
    }
}
