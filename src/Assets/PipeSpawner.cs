/*
 * Spawns obstacles at this object's x position at random intervals while the game runs. A moving
 * obstacle is chosen one time in four and a plain one otherwise. Each spawn picks a random height
 * around the spawner and a new interval between spawnrateMin and spawnrateMax, and that range
 * narrows once the score reaches 20.
 */
using UnityEngine;

public class PipeSpawner : MonoBehaviour
{
    public GameObject pipe;
    public GameObject PipeThatMoves;
    public float spawnrateMin = 3f;
    public float spawnrateMax = 8f;

    private float spawnrate = 5;
    public float timer;
    public float offset = 10;
    public float offsetPipeThatMoves = 6;

    public bool timeupdate;
    public logicScript logic;

    void Start()
    {
        // One obstacle is placed right away, before the first interval has elapsed.
        spawnPipe();
        logic = GameObject.FindGameObjectWithTag("logic").GetComponent<logicScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if (logic.GameOver == false && logic.pause == false)
        {
            if (timer < spawnrate)
            {
                timer = timer + Time.deltaTime;
            } else
            {
                // Integer Range excludes the upper bound, so this picks 1 to 4 and only 2 matches:
                // a 25% chance.
                if (UnityEngine.Random.Range(1, 5) == 2)
                {
                    spawnPipeThatMoves();
                    spawnrate = UnityEngine.Random.Range(spawnrateMin, spawnrateMax);
                }
                else
                {
                    spawnPipe();
                    spawnrate = UnityEngine.Random.Range(spawnrateMin, spawnrateMax);
                }
                timer = 0;


            }
        }
        // Checked even while paused or after game over; from score 20 on, intervals fall from 3–8
        // to 2–5 seconds.
        if(logic.score >= 20)
        {
            spawnrateMin = 2;
            spawnrateMax = 5;
        }
    }

    public void spawnPipe()
    {
        // With offset 10 and the spawner at y 0, the height is uniform in −10 to 10; moving
        // obstacles use the narrower ±6.
        float lowestpoint = transform.position.y - offset;
        float highestpoint = transform.position.y + offset;

        Instantiate(pipe, new Vector3(transform.position.x, Random.Range(lowestpoint, highestpoint), 0), transform.rotation);
    }

    public void spawnPipeThatMoves()
    {
        float lowestpoint = transform.position.y - offsetPipeThatMoves;
        float highestpoint = transform.position.y + offsetPipeThatMoves;

        Instantiate(PipeThatMoves, new Vector3(transform.position.x, Random.Range(lowestpoint, highestpoint), 0), transform.rotation);
    }
}
