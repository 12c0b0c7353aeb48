/*
 * When an object on layer 3 enters this trigger, sets trigger and picks one of two public flags at
 * random, triggerPipe2 or triggerPipe3.
 */
using UnityEngine;

public class PipeThatMovesTrigger : MonoBehaviour
{
    public logicScript logic;
    public bool trigger = false;

    public int randZahl;
    public bool triggerPipe2;
    public bool triggerPipe3;


    private void Start()
    {
        logic = GameObject.FindGameObjectWithTag("logic").GetComponent<logicScript>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.layer == 3)
        {
            trigger = true;
            // Integer range 1 to 9; values 1–4 set triggerPipe2, so about 4 chances in 9, and 5–9
            // set triggerPipe3.
            randZahl = UnityEngine.Random.Range(1, 10);
            if(randZahl < 5)
            {
                triggerPipe2 = true;
            }
            else
            {
                triggerPipe3 = true;
            }
        }
    }
}
