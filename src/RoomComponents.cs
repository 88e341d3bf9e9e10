using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the room prefab sets per needed door direction and the list roomList fills as rooms spawn.
/// </summary>
public class RoomComponents : MonoBehaviour
{
    //  holds the room prefabs for each needed door direction and tracks all spawned rooms


    public GameObject[] bottomRooms;
    public GameObject[] topRooms;
    public GameObject[] rightRooms;
    public GameObject[] leftRooms;

    public GameObject closedRoom;
    public List<GameObject> spawnedRooms;

    public float waitTime = 1f;
    private bool elevatorSpawned;

    public GameObject elevator;

    void Update()
    {
        // After waitTime, the elevator goes in the last room added to the list; an empty list
        // would fail here.
        if(waitTime <= 0 && elevatorSpawned == false)
        {
            // considers all rooms spawned, selects latest one for elevator spawning
            Instantiate(elevator, spawnedRooms[spawnedRooms.Count - 1].transform.position, Quaternion.identity);
            elevatorSpawned = true;
        }
        else // waits until no more rooms can spawn to increase stability
        {
            waitTime -= Time.deltaTime;
        }
    }

}
