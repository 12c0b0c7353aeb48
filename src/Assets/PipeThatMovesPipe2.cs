/*
 * Moves this object up and down in a repeating cycle while the game is not paused. It goes about 1
 * second upward at speedupwards, then about 2 seconds downward at speedubwards, and each phase is
 * timed by its own accumulator. With the defaults it rises about 3 units and falls about 8, so
 * each cycle drifts roughly 5 units down.
 */
using UnityEngine;

public class PipeThatMovesPipe2 : MonoBehaviour
{
    public float speedubwards = 4;
    public float speedupwards = 3;
    public float deathzone = 50;
    public bool upwards = true;
    public bool downwars = false;

    public float timer;
    public float timer2;

    public logicScript logic;


    void Start()
    {
        logic = GameObject.FindGameObjectWithTag("logic").GetComponent<logicScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if(logic.pause == false)
        {
            if (upwards == true)
            {
                transform.position = transform.position + (Vector3.up * speedupwards) * Time.deltaTime;
                if (timer < 1)
                {
                    timer = timer + Time.deltaTime;
                }
                else
                {
                    upwards = false;
                    downwars = true;
                    timer = 0;
                }
            }

            // Tested after the upward block, so on the frame the phase flips, the first downward
            // step already runs.
            if (downwars == true)
            {
                transform.position = transform.position + (Vector3.down * speedubwards) * Time.deltaTime;
                if (timer2 < 2)
                {
                    timer2 = timer2 + Time.deltaTime;
                }
                else
                {
                    upwards = true;
                    downwars = false;
                    timer2 = 0;
                }
            }
        }
    }
}
