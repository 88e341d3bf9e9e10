using UnityEngine;

public class RoomsSpawning : MonoBehaviour
{
    /// <summary>
    /// Must be 1 to 4; any other value spawns nothing yet still marks the point as spawned.
    /// </summary>
    public int doorDirection; // 1 - needs bottom door, 2 - needs top door, 3 - needs left door, 4 - needs right door
    private int randomNumber; // random room choice
    public float despawnTimer = 3f;

    private RoomComponents components; // handles all room instances, sets up as reference
    private bool roomsSpawned;

    private void Start()
    {
        // The point removes itself after despawnTimer, long enough for its 0.1 second delayed
        // spawn and trigger checks to run.
        Destroy(gameObject, despawnTimer); // marked for destruction
        components = GameObject.FindGameObjectWithTag("Rooms").GetComponent<RoomComponents>();

        Invoke("spawnRoom", 0.1f); // checks for spawned rooms after a set time rather than inconsistently instantly
    }

    void spawnRoom()
    {
        // The flag keeps a point from spawning twice once a trigger has already resolved it.
        if (!roomsSpawned) // makes sure that only one room is being spawned per connection
        {
            switch (doorDirection) // spawns depending on the needed doors in each direction
            {
                case 1:
                    randomNumber = Random.Range(0, components.bottomRooms.Length);
                    Instantiate(components.bottomRooms[randomNumber], transform.position, Quaternion.identity);
                    break;
                case 2:
                    randomNumber = Random.Range(0, components.topRooms.Length);
                    Instantiate(components.topRooms[randomNumber], transform.position, Quaternion.identity);
                    break;
                case 3:
                    randomNumber = Random.Range(0, components.leftRooms.Length);
                    Instantiate(components.leftRooms[randomNumber], transform.position, Quaternion.identity);
                    break;
                case 4:
                    randomNumber = Random.Range(0, components.rightRooms.Length);
                    Instantiate(components.rightRooms[randomNumber], transform.position, Quaternion.identity);
                    break;
            }
            Debug.Log("room has been spawned.");
            roomsSpawned = true;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.name == "destroyer") // destroys object in collider
        {
            Destroy(gameObject); // spawns nothing since a room already exists
            roomsSpawned = true;
        } else if (other.gameObject.tag == "roomSpawnPoint") // this part is made to compensate for lag, when two object simulatenously attempt to spawn their connecting object side by side
        {
           if(!other.GetComponent<RoomsSpawning>().roomsSpawned && !roomsSpawned)  // only when neither spawn point has spawned a room yet
            {
            Instantiate(components.closedRoom, transform.position, Quaternion.identity); // creates a closed room on top of both
            Destroy(gameObject); // destroys itself, after all, after the checks the possibility of one existing there is inevitable
           }

            roomsSpawned = true;
        }
    }
}
