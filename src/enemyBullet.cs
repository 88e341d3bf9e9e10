/*
 * Enemy bullet: deals one damage to the player on contact and is destroyed on any collision.
 */
using UnityEngine;

public class enemyBullet : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<CharacterHealth>().Hit(1);
        }
        Destroy(gameObject);
    }
}
