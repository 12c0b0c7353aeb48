// The host's part, in place of the Unity editor and player: builds the scene "Game" in code with the values
// the inspector would give, runs its frames from typed commands and prints what the screen would show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stands in for the editor's scene setup and the player's screen; the console loop and the tests
/// drive the game through Start, Restart, Logic and Print, with frames run by Frame.Run.
/// </summary>
public static class Game
{
    public static void Start()
    {
        SceneManager.builders["Game"] = Build;
        // LoadScene only records the name; the Frame.Run below clears the roots and calls Build at
        // its very end, so the scripts' Start methods run only in the frame after.
        SceneManager.LoadScene("Game");
        // When a scene already exists, as on a second call from the tests, this frame still runs
        // it once before it is thrown away.
        Frame.Run();
    }

    public static logicScript Logic()
    {
        // FindGameObjectWithTag looks only at active scene objects, and the tag is given in Build,
        // so before the first frame there is no such object.
        return GameObject.FindGameObjectWithTag("logic").GetComponent<logicScript>();
    }

    // The game-over screen's Restart button: clicked during a frame, only while the screen is shown.
    public static bool Restart()
    {
        logicScript logic = Logic();
        // The screen is a root object, so this is its own SetActive flag.
        if (logic.GameOverScreen.activeInHierarchy == false)
        {
            return false;
        }
        logic.restartGame();
        // A scene load requested during restartGame happens only at the end of a frame, in
        // SceneManager.EndOfFrame, so this frame is needed to build the new scene; its scripts
        // start on the next one.
        Frame.Run();
        return true;
    }

    public static void Print()
    {
        logicScript logic = Logic();
        ItemSpawner items = GameObject.FindGameObjectWithTag("itemSpawner").GetComponent<ItemSpawner>();
        // Build starts the countdown's object inactive, so the line says hidden until a script
        // shows it.
        string countdown = items.PowerDOWNSwitchGrafityTEXT.activeSelf ? items.PowerDownSwitchGrafityText.text : "hidden";
        Console.WriteLine($"frame {Time.frameCount} | score {logic.scoreText.text} | game over screen {Shown(logic.GameOverScreen)} | pause screen {Shown(logic.PauseScreen)} | gravity countdown {countdown}");
        // Only roots are listed, so pipe parts appear through their parent and prefabs, taken out
        // of the roots, never appear; the filter keeps the player, items, spawned pipes and start
        // text.
        foreach (GameObject g in SceneManager.roots.Where(g => g.activeInHierarchy && (g.GetComponent<Rigidbody2D>() != null || g.GetComponent<movePipe>() != null || g.GetComponent<StartTextMove>() != null)))
        {
            Console.WriteLine($"  {g.name} {g.transform.position}");
        }
    }

    static string Shown(GameObject screen)
    {
        return screen.activeSelf ? "shown" : "hidden";
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        // The constructor adds every new object to SceneManager.roots; giving it a parent takes it
        // out again.
        var g = new GameObject(name);
        if (parent != null)
        {
            g.transform.parent = parent.transform;
        }
        // Set after the parent, so x and y are relative to it: a part made at (0, 25) under a pipe
        // at (50, 3) sits at (50, 28).
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    // A prefab is kept out of the scene: only Instantiate's copies are in it.
    static GameObject Prefab(string name)
    {
        // Taken out of the roots, the prefab is never updated or collided by Frame.Run and
        // Physics2D, which walk only the roots; its children already left the roots when parented.
        GameObject prefab = Make(name, 0, 0);
        SceneManager.roots.Remove(prefab);
        return prefab;
    }

    static GameObject Box(GameObject g, float width, float height, int layer, bool trigger)
    {
        g.layer = layer;
        // Physics2D reads one BoxCollider2D per object through GetComponent and centres it on the
        // object, so each colliding part is its own child object.
        BoxCollider2D box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return g;
    }

    static Rigidbody2D Item(GameObject prefab)
    {
        Box(prefab, 2, 2, 0, false);
        Rigidbody2D body = prefab.AddComponent<Rigidbody2D>();
        // With gravityScale 0 Physics2D.Simulate adds no fall, so only linearVelocity moves the
        // item.
        body.gravityScale = 0;
        return body;
    }

    static void Build()
    {
        // The game-over and pause screens are empty objects whose active flags alone stand for
        // what is shown.
        GameObject logicObject = Make("logic", 0, 0);
        logicObject.tag = "logic";
        logicScript logic = logicObject.AddComponent<logicScript>();
        logic.scoreText = Make("score", 0, 22).AddComponent<Text>();
        logic.scoreText.text = "0";
        logic.GameOverScreen = Make("GameOverScreen", 0, 0);
        logic.GameOverScreen.SetActive(false);
        logic.PauseScreen = Make("PauseScreen", 0, 0);
        logic.PauseScreen.SetActive(false);

        GameObject player = Box(Make("player", -15, 0), 1, 1, 3, false);
        logic.player = player.AddComponent<PlayerScript>();
        // The new body starts with gravityScale 1 and is handed to the player script through its
        // grafity field.
        logic.player.grafity = player.AddComponent<Rigidbody2D>();

        GameObject pipe = Prefab("pipe");
        pipe.AddComponent<movePipe>();
        // The parts leave a 10-high opening: the top pipe, 40 high at y 25, spans 5 to 45, the
        // bottom one -45 to -5, and the gap trigger fills -5 to 5.
        Box(Make("top pipe", 0, 25, pipe), 4, 40, 6, false);
        Box(Make("bottom pipe", 0, -25, pipe), 4, 40, 6, false);
        Box(Make("gap", 0, 0, pipe), 1, 10, 0, true).AddComponent<PipeTriggerScore>();

        GameObject pipeThatMoves = Prefab("PipeThatMoves");
        pipeThatMoves.AddComponent<movePipe>();
        // Here the halves stand at y 26 and -26, so the opening and its gap trigger are 12 high,
        // -6 to 6.
        Box(Make("top half", 0, 26, pipeThatMoves), 4, 40, 6, false).AddComponent<PipeThatMovesPipe3>();
        Box(Make("bottom half", 0, -26, pipeThatMoves), 4, 40, 6, false).AddComponent<PipeThatMovesPipe2>();
        Box(Make("gap", 0, 0, pipeThatMoves), 1, 12, 0, true).AddComponent<PipeThatMovesTriggerScore>();
        // Set 8 to the left of the pipe and 60 high, this trigger reaches the player before the
        // pipe does as the pipe scrolls left.
        Box(Make("trigger", -8, 0, pipeThatMoves), 1, 60, 0, true).AddComponent<PipeThatMovesTrigger>();

        PipeSpawner pipeSpawner = Make("PipeSpawner", 50, 0).AddComponent<PipeSpawner>();
        pipeSpawner.pipe = pipe;
        pipeSpawner.PipeThatMoves = pipeThatMoves;

        GameObject itemSpawnerObject = Make("ItemSpawner", 40, 15);
        itemSpawnerObject.tag = "itemSpawner";
        ItemSpawner itemSpawner = itemSpawnerObject.AddComponent<ItemSpawner>();
        itemSpawner.PowerUP = Prefab("PowerUP");
        PowerUP powerUP = itemSpawner.PowerUP.AddComponent<PowerUP>();
        powerUP.grafity = Item(itemSpawner.PowerUP);
        powerUP.speed = 15;
        itemSpawner.PowerDOWNSwitchGrafity = Prefab("PowerDOWNSwitchGrafity");
        PowerDownSwitchUpsidedown powerDown = itemSpawner.PowerDOWNSwitchGrafity.AddComponent<PowerDownSwitchUpsidedown>();
        powerDown.grafity = Item(itemSpawner.PowerDOWNSwitchGrafity);
        powerDown.speed = 15;
        itemSpawner.PowerDOWNSwitchGrafityTEXT = Make("PowerDOWNSwitchGrafityTEXT", 0, 18);
        itemSpawner.PowerDownSwitchGrafityText = itemSpawner.PowerDOWNSwitchGrafityTEXT.AddComponent<Text>();
        itemSpawner.PowerDOWNSwitchGrafityTEXT.SetActive(false);

        // The borders span y 24 to 25 and -25 to -24 across x -100 to 100; the walls stand at x 45
        // and -45, 50 high.
        Box(Make("top border", 0, 24.5f), 200, 1, 7, true);
        Box(Make("bottom border", 0, -24.5f), 200, 1, 7, true);
        Box(Make("left wall", -45, 0), 1, 50, 8, true);
        Box(Make("right wall", 45, 0), 1, 50, 8, true);
        Make("start text", 0, 10).AddComponent<StartTextMove>();
    }
}

public static class Program
{
    public static void Main()
    {
        Game.Start();
        Game.Print();
        string line;
        // ReadLine gives null at the end of input, which ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            // Trimming and lowercasing let " Space " work, while the error message still echoes
            // the line as typed.
            string command = line.Trim().ToLowerInvariant();
            if (command == "space" || command == "escape")
            {
                // Frame.Run clears the keys after the frame, so a key counts for exactly one
                // frame.
                Frame.Run(command == "space" ? KeyCode.Space : KeyCode.Escape);
            }
            else if (int.TryParse(command, out int frames) && frames >= 0)
            {
                // A number runs that many frames with no key: 0 runs none but still prints, and a
                // negative number falls through to the unknown-command message.
                for (int i = 0; i < frames; i++)
                {
                    Frame.Run();
                }
            }
            else if (command == "restart")
            {
                // With the game-over screen hidden no frame runs, so continue skips the printout.
                if (Game.Restart() == false)
                {
                    Console.WriteLine("There is no Restart button on screen: it is on the game-over screen.");
                    continue;
                }
            }
            else
            {
                Console.WriteLine($"Unknown command '{line}': type space, escape, restart or a number of frames.");
                continue;
            }
            Game.Print();
        }
    }
}
