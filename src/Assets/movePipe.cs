/*
 * Scrolls this object left at speed while the game is not paused, destroys it past deathZone, and
 * raises its speed from 8 to 10 once the score reaches 10.
 */
using UnityEngine;

public class movePipe : MonoBehaviour
{
    public float speed = 8;
    public float deathZone = -50f;

    public logicScript logic;

    private void Start()
    {
        logic = GameObject.FindGameObjectWithTag("logic").GetComponent<logicScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if(logic.pause == false)
        {
            transform.position = transform.position + (Vector3.left * speed) * Time.deltaTime;
            if (transform.position.x < deathZone)
            {
                Destroy(gameObject);
            }

            if (logic.score >= 10)
            {
                speed = 10;
            }
        }   
    }

    
}
