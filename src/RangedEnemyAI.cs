using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RangedEnemyAI : MonoBehaviour
{
    private int alertRange = 25;
    private int retreatRange = 10;
    private float speed = 5f;

    public int health;
    private Rigidbody2D rb;
    private Transform player;

    public GameObject bulletprefab;
    public Transform launchPoint;

    private bool shot;

    // Start is called before the first frame update
    void Start()
    {
        // Same scaling as melee enemies: floorNumber + 2.
        health = PlayerStats.floorNumber + 2; // health depends on floor number
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        GameObject findplayer = GameObject.Find("Player"); // search for player and gets position
        player = findplayer.GetComponent<Transform>();


        if(health <= 0)
        {
            PlayerStats stats = GameObject.Find("Player").GetComponent<PlayerStats>();
            PlayerStats.currency += 2;
            stats.updtCurrency(PlayerStats.currency);
            PlayerStats.score += 10;
            stats.updtScore(PlayerStats.score);
            Destroy(gameObject);
            PlayerStats.enemiesDefeated++;
        }

        // Fires only between 10 and 25 units; closer than 10 it backs away instead of shooting.
        if (Vector2.Distance(transform.position, player.position) <= alertRange && Vector2.Distance(transform.position, player.position) >= retreatRange) // within attack range but not too close, so no retreat
        {
            Vector3 direction = player.position - transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;
            rb.rotation = angle;

            // shot blocks further shots until shootTimer clears it four seconds later.
            if (!shot) // if not shot yet, shoot
            {
                GameObject bullet = Instantiate(bulletprefab, launchPoint.position, launchPoint.rotation);
                bullet.GetComponent<Rigidbody2D>().AddForce(launchPoint.up * 40f, ForceMode2D.Impulse);
                shot = true;
                StartCoroutine("shootTimer");
            }
        }
        else if (Vector2.Distance(transform.position, player.position) < retreatRange)
        {
            // A negative step in MoveTowards moves away from the target.
            transform.position = Vector2.MoveTowards(transform.position, player.position, -speed * Time.deltaTime); // move away from player
        }


    }

    public void hit(int damage)
    {
        health -= damage;
    }

    IEnumerator shootTimer()
    {
        yield return new WaitForSeconds(4);
        shot = false;
    }
}
