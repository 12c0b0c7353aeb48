/*
 * Runs two independent spawn clocks and a gravity countdown, all frozen while the game is paused
 * or over. Each clock adds frame time until it reaches its current interval. It then instantiates
 * its prefab at this object's position and draws a new random interval. A gravity-flip pickup
 * calls PowerDownSwitchGrafityBACK, which starts a countdown shown in a text field. When the
 * countdown expires, gravity is restored through logic and the text is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSpawner : MonoBehaviour
{
    public GameObject PowerUP;
    public GameObject PowerDOWNSwitchGrafity;
    public GameObject PowerDOWNSwitchGrafityTEXT;
    public logicScript logic;

    public Text PowerDownSwitchGrafityText;
    public float spawnratePowerUP = 20f;
    public float spawnrateMinPowerUP = 20f;
    public float spawnrateMaxPowerUP = 50f;
    public float spawnratePowerDownSwitchGrafity = 50f;
    public float spawnrateMinPowerDownSwitchGrafity = 50f;
    public float spawnrateMaxPowerDownSwitchGrafity = 100f;
    public float timerPowerUP;
    public float timerPowerDownSwitchGrafity;
    public bool switchGrafityBACK;
    public float timerPowerDownSwitchBACK = 10f;
    public float timerSwitchBack;

    void Start()
    {
        logic = GameObject.FindGameObjectWithTag("logic").GetComponent<logicScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if(logic.pause == false && logic.GameOver == false)
        {
            if(timerPowerUP < spawnratePowerUP)
            {
                timerPowerUP += Time.deltaTime;
            }
            else
            {
                spawnPowerUP();
                timerPowerUP = 0;
                // Random.Range with float bounds, so with the defaults the next power-up comes 20
                // to 50 seconds later; only the first uses the initial spawnratePowerUP of 20.
                spawnratePowerUP = UnityEngine.Random.Range(spawnrateMinPowerUP, spawnrateMaxPowerUP);
            }

            if (timerPowerDownSwitchGrafity < spawnratePowerDownSwitchGrafity)
            {
                timerPowerDownSwitchGrafity += Time.deltaTime;
            }
            else
            {
                spawnPowerDownSwitchGrafity();
                timerPowerDownSwitchGrafity = 0;
                // Same pattern for the gravity power-down: the first appears after 50 seconds,
                // later ones every 50 to 100.
                spawnratePowerDownSwitchGrafity = UnityEngine.Random.Range(spawnrateMinPowerDownSwitchGrafity, spawnrateMaxPowerDownSwitchGrafity);
            }

            if (switchGrafityBACK == true)
            {
                if(timerSwitchBack < timerPowerDownSwitchBACK)
                {
                    timerSwitchBack += Time.deltaTime;
                    // Remaining seconds, for example 10 − 3.5 = 6.5, written to the on-screen text
                    // every frame.
                    float timeLeft = timerPowerDownSwitchBACK - timerSwitchBack;
                    PowerDownSwitchGrafityText.text = timeLeft.ToString();
                }
                else
                {
                    // After timerPowerDownSwitchBACK seconds (10 by default), gravity returns to
                    // normal and the countdown state is cleared, so a later pickup starts from
                    // zero.
                    logic.SwitchGrafity(false);
                    timerSwitchBack = 0;
                    switchGrafityBACK = false;

                    PowerDOWNSwitchGrafityTEXT.SetActive(false);
                }
            }
        }
    }

    public void spawnPowerUP()
    {
        Instantiate(PowerUP, transform.position, transform.rotation);
    }

    public void spawnPowerDownSwitchGrafity()
    {
        Instantiate(PowerDOWNSwitchGrafity, transform.position, transform.rotation);
    }

    public void PowerDownSwitchGrafityBACK()
    {
        // Only arms the countdown; the gravity flip itself is done by PowerDownSwitchUpsidedown
        // through logic.SwitchGrafity before this call.
        switchGrafityBACK = true;
        PowerDOWNSwitchGrafityTEXT.SetActive(true);
    }
}
