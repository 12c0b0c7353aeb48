/*
 * Awards 1 point through logic.addScore each time an object on layer 3 enters this trigger;
 * addScore itself drops points after game over.
 */
using UnityEngine;

public class PipeTriggerScore : MonoBehaviour
{
    public logicScript logic;

    private void Start()
    {
        logic = GameObject.FindGameObjectWithTag("logic").GetComponent<logicScript>();
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.layer == 3)
        {
            logic.addScore(1);
        }
    }
}
