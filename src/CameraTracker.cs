using UnityEngine;

public class CameraTracker : MonoBehaviour
{
    public GameObject player;
    Vector3 offset;
    void Start()
    {
        // The offset is taken once at start, so the camera keeps its initial distance from the
        // player without being parented to it.
        offset = transform.position - player.transform.position; // camera keeps track of player without acutually being a child of the player
    }


    void Update()
    {
        transform.position = player.transform.position + offset;
    }



}
