using UnityEngine;
using UnityEngine.SceneManagement;

public class ElevatorAsc : MonoBehaviour
{
    private int range = 10;
    private Transform player;

    /// <summary>
    /// The player is looked up by name each frame; the object must be named exactly "Player".
    /// </summary>
    void Update()
    {
        var findPlayer = GameObject.Find("Player"); // finds player object
        player = findPlayer.GetComponent<Transform>(); // gets players position

        if (Vector2.Distance(transform.position, player.position) <= range && Input.GetKeyDown(KeyCode.E))
        {
            // Score is added after the load call, which still works because the load finishes at
            // end of frame and score is static.
            SceneManager.LoadScene(3); // loads next intermission scene (spending currency and leaving the floor)
            PlayerStats.score += 100;
        }
    }
}
