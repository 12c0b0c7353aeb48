/*
 * Runs the up/down cycle with the phases swapped: about 1 second downward at speedubwards (3),
 * then about 2 seconds upward at speedupwards (4). It halts whenever logic.pause is set. Each
 * cycle moves roughly 3 units down and 8 up, a drift of about 5 units upward.
 */
using UnityEngine;

public class PipeThatMovesPipe3 : MonoBehaviour
{
    public float speedubwards = 3;
    public float speedupwards = 4;
    public float deathzone = 50;
    public bool upwards = false;
    public bool downwars = true;

    public float timer;
    public float timer2;

    public logicScript logic;

    // Start is called before the first frame update
    void Start()
    {
        logic = GameObject.FindGameObjectWithTag("logic").GetComponent<logicScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if(logic.pause == false)
        {
            if (downwars == true)
            {
                transform.position = transform.position + (Vector3.down * speedubwards) * Time.deltaTime;
                if (timer < 1)
                {
                    timer = timer + Time.deltaTime;
                }
                else
                {
                    upwards = true;
                    downwars = false;
                    timer = 0;
                }
            }

            // Checked after the downward block, so the first upward step happens in the same frame
            // as the switch.
            if (upwards == true)
            {
                transform.position = transform.position + (Vector3.up * speedupwards) * Time.deltaTime;
                if (timer2 < 2)
                {
                    timer2 = timer2 + Time.deltaTime;
                }
                else
                {
                    upwards = false;
                    downwars = true;
                    timer2 = 0;
                }
            }
        }
    }
}
