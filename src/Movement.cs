/*
 * Moves the player's rigidbody from raw axis input and turns it to face the mouse. Update samples
 * the input and the cursor's world position each frame, and FixedUpdate applies them to the
 * physics body.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
   

    private float movementSpeed = 10;
    public Rigidbody2D rigidBody2d;
    public Camera camera;

    private Vector2 movement;
    private Vector2 mouseAim;
    void Update()
    {
        // movement input for all 4 directions
        movement.x = Input.GetAxisRaw("Horizontal");
        movement.y = Input.GetAxisRaw("Vertical");

        mouseAim = camera.ScreenToWorldPoint(Input.mousePosition);
    }
    void FixedUpdate() // better for rigidbodies
    {
        rigidBody2d.MovePosition(rigidBody2d.position + movement * movementSpeed * Time.fixedDeltaTime);
        Vector2 lookDir = mouseAim - rigidBody2d.position;
        // Atan2 measures the angle from the +x axis; subtracting 90 degrees turns the sprite's up
        // direction toward the cursor.
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 90f;
        rigidBody2d.rotation = angle;
    }
}
