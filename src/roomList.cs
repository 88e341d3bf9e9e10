using UnityEngine;

public class roomList : MonoBehaviour
{
    private RoomComponents rooms; // handler

    void Start()
    {
        rooms = GameObject.FindGameObjectWithTag("Rooms").GetComponent<RoomComponents>();
        // Rooms register in spawn order, so the last entry is the latest room, used for the
        // elevator.
        rooms.spawnedRooms.Add(gameObject); // adds itself to the list
    }

}
