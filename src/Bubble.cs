using UnityEngine;

public class Bubble : MonoBehaviour {

    private Rigidbody2D rigidBody;
    private Vector2 velocity;

    void Start()
    {
        // Each component is an integer from -10 to 10 inclusive, since the int upper bound is
        // exclusive.
        int x = Random.Range(-10, 11);
        int y = Random.Range(-10, 11);
        
        rigidBody = gameObject.GetComponent<Rigidbody2D>();
        rigidBody.gravityScale = 0;
        rigidBody.angularDrag = 0;
        rigidBody.drag = 0;
        // Scaled to -0.1 to 0.1 per axis. For example, x = 7 gives 7 / 10 * 0.1 = 0.07.
        velocity = new Vector2(x / 10f, y / 10f) * 0.1f;
        rigidBody.velocity = velocity;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // The bubble flips its stored velocity rather than its current one, so it
        // moves back and forth along one line.
        velocity = -velocity;
        rigidBody.velocity = velocity;
    }
    
}
