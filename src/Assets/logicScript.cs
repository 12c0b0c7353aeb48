/*
 * Holds the shared game state that the other scripts read: score, pause, game over and gravity
 * direction. Escape pauses unless NOpause is set, and gameOver sets NOpause, so Escape does
 * nothing on the game-over screen. Space resumes from pause.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class logicScript : MonoBehaviour
{
    public GameObject GameOverScreen;
    public GameObject PauseScreen;
    public PlayerScript player;

    public int score;
    public Text scoreText;

    public bool GameOver;
    public bool pause;
    public bool NOpause;

    public bool switchGrafity;

    public void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) && pause == false && NOpause == false)
        {
            pause = true;

            Debug.Log("pause");
            PauseScreen.SetActive(true);
        }
        if(Input.GetKeyDown(KeyCode.Space) && pause == true)
        {
            pause = false;
            PauseScreen.SetActive(false);
        }
    }


    public void addScore(int anzahl)
    {
        // Points are dropped after game over, so triggers passed after the game ends add nothing.
        if(GameOver == false)
        {
            score += anzahl;
            scoreText.text = score.ToString();
        }
    }

    public void restartGame()
    {
        // Reloads the active scene by name, putting its objects back in their starting state.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        GameOver = false;
        NOpause = false;
    }

    public void gameOver()
    {
        NOpause = true;
        GameOverScreen.SetActive(true);
        GameOver = true;
    }

    public void SwitchGrafity(bool upsideDown)
    {
        if (upsideDown == false)
        {
            switchGrafity = false;
            // Sets the player's scale at once; PlayerScript also reapplies it from switchGrafity
            // every unpaused frame.
            player.grafity.gravityScale = 8;
        }
        else
        {
            switchGrafity = true;
            player.grafity.gravityScale = -8;
        }
    }
}
