/*
 * Slides this object left at speed units per second while the game is not paused, and destroys it
 * once x passes deathZone.
 */
using UnityEngine;

public class StartTextMove : MonoBehaviour
{
    public float speed = 7f;
    public float deathZone = -70f;

    public logicScript logic;

    private void Start()
    {
        logic = GameObject.FindGameObjectWithTag("logic").GetComponent<logicScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if (logic.pause == false)
        {
            transform.position = transform.position + (Vector3.left * speed) * Time.deltaTime;
        }
        
        // Checked outside the pause test, though a paused object never moves and so cannot cross
        // the line.
        if (transform.position.x < deathZone)
        {
            Destroy(gameObject);
        }

    }
}
