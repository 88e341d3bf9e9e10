using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeleeEnemyAI : MonoBehaviour
{
    public int alertRange;
    public float speed = 5f;

    private Transform playerPosition;
    private Rigidbody2D rb;
    Vector2 movement;
    private bool inRange;

    public int enemyHealth;

    private RoomComponents floor;
    void Start()
    {
        // Health grows with floor: floor 1 gives 3, floor 5 gives 7.
        enemyHealth = PlayerStats.floorNumber + 2; // the health of enemies depend on floor number
        rb = GetComponent<Rigidbody2D>(); // rigidbody2D for movement
        playerPosition = GameObject.Find("Player").GetComponent<Transform>(); // FixedUpdate runs before the first Update
    }

    void Update()
    {
        GameObject findplayer = GameObject.Find("Player");
        playerPosition = findplayer.GetComponent<Transform>();
        

        if (Vector2.Distance(transform.position, playerPosition.position) <= alertRange) // when in range, rotate towards the player
        {
            Vector3 direction = playerPosition.position - transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;
            rb.rotation = angle;
            direction.Normalize();
            movement = direction;
        } else
        {
            // Outside the alert range the enemy stays still; movement only happens from
            // FixedUpdate while in range.
            transform.position = transform.position;
        }


        // Dead enemies pay 2 currency and 10 score, then are destroyed; the counter still
        // increments since Destroy takes effect at end of frame.
        if(enemyHealth <= 0)
        {
            PlayerStats stats = GameObject.Find("Player").GetComponent<PlayerStats>();
            PlayerStats.currency += 2;
            stats.updtCurrency(PlayerStats.currency);
            PlayerStats.score += 10;
            stats.updtScore(PlayerStats.score);
            Destroy(gameObject);
            PlayerStats.enemiesDefeated++;
        }
    }
    /// <summary>
    /// Relies on playerPosition, first set in Start; reuses the last normalised direction.
    /// </summary>
    void FixedUpdate()
    {
        if (Vector2.Distance(transform.position, playerPosition.position) <= alertRange) // and after that, in range themselves start chasing until melee range
        {
            enemyMovement(movement);
        }
    }

    void enemyMovement(Vector2 direction)
    {

            rb.MovePosition((Vector2)transform.position + (direction * speed * Time.deltaTime));

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player") // when in melee range, hurts the player
        {
            // The three-second wait only delays the coroutine's end; it does not stop another hit
            // on the next collision.
            StartCoroutine("hitPlayer", collision);
        }
    }
    public void Hit(int damage)
    {
        enemyHealth -= damage;
    }

   IEnumerator hitPlayer(Collision2D other)
    {
        other.gameObject.GetComponent<CharacterHealth>().Hit(1);
        yield return new WaitForSeconds(3);
    }

}
