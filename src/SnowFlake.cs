using UnityEngine;

/// <summary>
/// Gives the object a small random drift with no gravity or drag, and reverses it on each
/// collision.
/// </summary>
public class SnowFlake : MonoBehaviour
{
    private Rigidbody2D rigidBody;

    private Vector2 velocity;
    // Use this for initialization
    void Start()
    {
        float velocityX = Random.Range(-10, 11);
        float velocityY = Random.Range(-10, 11);
        rigidBody = gameObject.GetComponent<Rigidbody2D>();
        rigidBody.gravityScale = 0f;
        rigidBody.angularDrag = 0f;
        rigidBody.drag = 0f;
        // Each axis is a whole number from -10 to 10 divided by 10, so -1.0 to 1.0 in steps of
        // 0.1; it can be zero.
        velocity = new Vector2(velocityX / 10, velocityY / 10);
        rigidBody.velocity = velocity;
        Debug.LogFormat("<color=yellow>rigidBody.velocity  = {0}   ,gameObject.name = {1} </color>", rigidBody.velocity,gameObject.name);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // Flips the stored velocity instead of reflecting the current one, so the flake only
        // moves back and forth along its starting direction.
        velocity = -velocity;
        rigidBody.velocity = velocity;
        Debug.LogFormat("<color=green>rigidBody.velocity  = {0}  , gameObject.name = {1}  </color>", rigidBody.velocity,gameObject.name);
    }
}
