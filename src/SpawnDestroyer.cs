/*
 * Removes any room spawn point, and any object named "Closed Room", that enters its trigger, so no
 * room is generated on top of an existing one. It destroys itself after five seconds.
 */
using UnityEngine;

public class SpawnDestroyer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 5);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "roomSpawnPoint")
        {
            Destroy(collision.gameObject);
        }
        else if(collision.gameObject.name == "Closed Room")
        {
            Destroy(collision.gameObject);
        }
    }
}
