/*
 * Block whose sizing does nothing; it reports to Game and deactivates while an invincible Role
 * touches it.
 */
using UnityEngine;

public class Obstacle : MapBlock
{
    public override void SetSize(float size, float H) { }

    public override string GetName()
    {
        return "Obstacle";
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Role"&&collision.gameObject.GetComponent<Role>().GetInvincible())
        {
            Game.Instance.GetObstacle();
            gameObject.SetActive(false);
        }
    }
}
