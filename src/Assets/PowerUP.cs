/*
 * Bouncing score pickup. It moves diagonally at speed and reverses one axis of its direction on
 * collisions and on triggers from layers 6, 7 and 8. Hitting a layer 3 object gives 5 points. It
 * is destroyed outside x −80 to 80 or y −100 to 100, and freezes while paused.
 */
using UnityEngine;

public class PowerUP : MonoBehaviour
{
    public Rigidbody2D grafity;
    public float speed = 5;
    public float deathZone = -80f;
    public float deathZone2 = 80f;
    public float spawnrate = 10f;
    public logicScript logic;

    public float timer;
    public float randDirection;

    public Vector2 direction;

    void Start()
    {
        logic = GameObject.FindGameObjectWithTag("logic").GetComponent<logicScript>();

        direction = new Vector2(-1, -1);
        grafity.linearVelocity = direction * speed;
    }

    // Update is called once per frame
    void Update()
    {
        if (logic.pause == false)
        {
            grafity.freezeRotation = false;
            grafity.AddTorque(1.0f);
            // Reassigned each frame from direction, so the engine's bounce response is overridden
            // and only the flips below change course.
            grafity.linearVelocity = direction * speed;

            if (transform.position.x < deathZone || transform.position.x > deathZone2)
            {
                Destroy(gameObject);
            }
            else if (transform.position.y > 100 || transform.position.y < -100)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            grafity.freezeRotation = true;
            grafity.linearVelocity = Vector2.zero;
        }

        

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.layer == 3)
        {
            // Destroy takes effect at the end of the frame, so the score and the bounce code below
            // still run.
            Destroy(gameObject);
            logic.addScore(5);
        }

        
        ContactPoint2D contact = collision.contacts[0];
        Vector2 normal = contact.normal;

        // With |y| above 0.5 the hit counts as top or bottom, so a normal of (0, −1) turns
        // direction (−1, 1) into (−1, −1); otherwise a strong x normal reverses horizontal travel.
        if (normal.y > 0.5f || normal.y < -0.5f)
        {
            direction.y = -direction.y;
        }
        else if(normal.x > 0.5f || normal.x < -0.5f)
        {
            direction.x = -direction.x;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 7 || collision.gameObject.layer == 6)
        {
            direction.y = -direction.y;
        }
        else if (collision.gameObject.layer == 8)
        {
            direction.x = -direction.x;
        }
    }
}
