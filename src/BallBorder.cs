using UnityEngine;

public class BallBorder : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D col)
    {
        // destroy if colliding with puck that is not moving
        if (col.gameObject.CompareTag("Puck"))
        {
            Rigidbody2D rb = col.gameObject.GetComponent<Rigidbody2D>();
            // Only pucks slower than 4 units per second are removed; faster ones just collide. The
            // puck must carry a Rigidbody2D.
            if (rb.velocity.magnitude < 4)
            {
                Destroy(rb.gameObject);
            }
        }
    }
}
