/*
 * Bouncing pickup that flips gravity. It travels diagonally at speed and reverses one axis of its
 * direction on collisions and on triggers from layers 6, 7 and 8. Touching a layer 3 object
 * destroys it, turns gravity upside down through logic, and starts the ItemSpawner countdown that
 * later restores it. Pausing freezes its motion and spin.
 */
using UnityEngine;

public class PowerDownSwitchUpsidedown : MonoBehaviour
{
    public Rigidbody2D grafity;
    public float speed = 5;
    public float deathZone = -80f;
    public float spawnrate = 10f;
    public logicScript logic;

    public ItemSpawner itemSpawner;

    public float timer;
    public float randDirection;

    public Vector2 direction;

    void Start()
    {
        logic = GameObject.FindGameObjectWithTag("logic").GetComponent<logicScript>();
        itemSpawner = GameObject.FindGameObjectWithTag("itemSpawner").GetComponent<ItemSpawner>();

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
            // Velocity is rewritten every frame from direction, so the engine's own bounce
            // response does not persist; only the flips below change the path.
            grafity.linearVelocity = direction * speed;

            // Removed only when past deathZone on x while still within y −24 to 24.
            if (!(transform.position.y < -24 || transform.position.y > 24) && transform.position.x < deathZone)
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
            Destroy(gameObject);
            logic.SwitchGrafity(true);
            itemSpawner.PowerDownSwitchGrafityBACK();
        }

        
        ContactPoint2D contact = collision.contacts[0];
        Vector2 normal = contact.normal;

        // A mostly vertical normal, for example (0, 1) from a floor, flips the y direction: (−1,
        // −1) becomes (−1, 1).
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
