/*
 * Player bullet: on any collision it applies the current Shooting.bulletDamage to a melee or
 * ranged enemy, identified by tag, then destroys itself whatever it hit.
 */
using UnityEngine;

public class bulletRemoval : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "MeleeEnemy")
        {
            collision.gameObject.GetComponent<MeleeEnemyAI>().Hit(Shooting.bulletDamage);
        }

        if (collision.gameObject.tag == "RangedEnemy")
        {
            collision.gameObject.GetComponent<RangedEnemyAI>().hit(Shooting.bulletDamage);
        }
        Destroy(gameObject);
    }
}
