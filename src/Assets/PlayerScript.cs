/*
 * Drives the player body. Each unpaused frame it sets gravity to +8 or −8 from
 * logic.switchGrafity, and Space sets the velocity to speed against that gravity. Pausing zeroes
 * velocity and gravity, so play resumes from rest. Leaving the band y −25 to 25, or touching layer
 * 6, ends the game unless playerInvincible is set.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public Rigidbody2D grafity;
    public float speed = 5;
    public bool PlayerAlive = true;
    public logicScript logic;

    public bool playerInvincible;



    void Start()
    {
        logic = GameObject.FindGameObjectWithTag("logic").GetComponent<logicScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if(logic.pause == false)
        {
            if (logic.switchGrafity == false)
            {
                grafity.gravityScale = 8;
            }
            else
            {
                // A negative scale pulls upward, which is why the jump below goes down in this
                // mode.
                grafity.gravityScale = -8;
            }

            if (Input.GetKeyDown(KeyCode.Space) && PlayerAlive == true)
            {
                if (logic.switchGrafity == false)
                {
                    grafity.linearVelocity = Vector2.up * speed;
                }
                else
                {
                    grafity.linearVelocity = Vector2.down * speed;
                }
            }
        }

        else
        {
            grafity.linearVelocity = Vector2.zero;
            grafity.gravityScale = 0;
        }
        // Runs even while paused, outside the pause test above.
        if(playerInvincible == false)
        {
            if (transform.position.y > 25 || transform.position.y < -25)
            {
                logic.gameOver();
                PlayerAlive = false;
            }
        }
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.layer == 6 && playerInvincible == false)
        {
            PlayerAlive = false;
            logic.gameOver();
        }
    }
}
