using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // The scene as the start builds it, after its first frame has run.
    static logicScript Play()
    {
        // Game.Start's own frame ends by building the scene, after running the previous test's
        // scene once more if there is one; the extra frame is the first in which the new scripts'
        // Start and Update run.
        Game.Start();
        Frames(1);
        return Game.Logic();
    }

    static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            // Keys passed here are held in every one of the frames, since Frame.Run clears them
            // after each frame.
            Frame.Run(keys);
        }
    }

    static List<T> All<T>()
    {
        // Objects lists only active objects, parents before children and roots in creation order,
        // so a destroyed or hidden object's components are not returned.
        return SceneManager.Objects().Select(g => g.GetComponent<T>()).Where(c => c != null).ToList();
    }

    static void Place<T>(Vector3 position) where T : Component
    {
        // Last picks the newest root that has T, because spawned copies are appended to the roots:
        // right after Play that is the single pipe, later the most recently spawned one.
        All<T>().Last().transform.position = position;
    }

    static Vector3 At(logicScript logic)
    {
        return logic.player.transform.position;
    }

    [Fact]
    public void PlayerFallsFlapsUpAndNoLongerWhenDead()
    {
        logicScript logic = Play();
        // Ten frames with no key let gravity pull the player below its start at y 0.
        Frames(10);
        Assert.True(At(logic).y < 0);
        Frames(1, KeyCode.Space);
        Assert.Equal(5, logic.player.grafity.linearVelocity.y);
        Frames(60);
        Assert.False(logic.player.PlayerAlive);
        // Once the player is dead, Space no longer lifts it and the vertical speed stays negative.
        Frames(1, KeyCode.Space);
        Assert.True(logic.player.grafity.linearVelocity.y < 0);
    }

    [Fact]
    public void PipeOrLeavingTheScreenEndsTheGameUnlessInvincible()
    {
        logicScript logic = Play();
        logic.player.playerInvincible = true;
        // The pipe's centre goes 25 below the player, and its top pipe sits 25 above that centre,
        // so the top pipe's 4 by 40 box lands right on the player.
        Place<movePipe>(At(logic) + Vector3.down * 25);
        Frames(60);
        Assert.False(logic.GameOver);

        logic = Play();
        Place<movePipe>(At(logic) + Vector3.down * 25);
        Frames(1);
        Assert.True(logic.GameOver && logic.GameOverScreen.activeSelf && !logic.player.PlayerAlive);
        // This puts the gap trigger on the player; after game over that scores nothing, and Escape
        // does not pause.
        Place<movePipe>(At(logic));
        Frames(1, KeyCode.Escape);
        Assert.Equal(0, logic.score);
        Assert.False(logic.pause);

        logic = Play();
        // Left alone, the player leaves the screen within 60 frames.
        Frames(60);
        Assert.True(logic.GameOver && logic.GameOverScreen.activeSelf);
    }

    [Fact]
    public void PassingAGapScoresOneAndAMovingPipesGapTwo()
    {
        logicScript logic = Play();
        // At the player's position the gap trigger, 1 wide and 10 high, overlaps the 1 by 1 player
        // box.
        Place<movePipe>(At(logic));
        Frames(1);
        Assert.Equal("1", logic.scoreText.text);
        All<PipeSpawner>()[0].spawnPipeThatMoves();
        // This moves the moving pipe, the newest root; the first pipe still covers the player, but
        // Physics2D sends OnTriggerEnter2D only in the first frame of a contact, so the score goes
        // from 1 to 3 on the moving pipe's gap alone.
        Place<movePipe>(At(logic));
        Frames(1);
        Assert.Equal("3", logic.scoreText.text);
    }

    [Fact]
    public void EscapePausesEverythingAndSpaceResumes()
    {
        logicScript logic = Play();
        All<ItemSpawner>()[0].timerPowerUP = 100;
        Frames(2);
        Frames(1, KeyCode.Escape);
        Assert.True(logic.pause && logic.PauseScreen.activeSelf);
        // A spawn during the pause would make this list longer and fail the comparison even if
        // every old object stayed put.
        List<Vector3> before = SceneManager.Objects().Select(g => g.transform.position).ToList();
        All<PipeSpawner>()[0].timer = 100;
        All<ItemSpawner>()[0].timerPowerDownSwitchGrafity = 100;
        Frames(30);
        Assert.Equal(before, SceneManager.Objects().Select(g => g.transform.position).ToList());
        Frames(1, KeyCode.Space);
        Assert.False(logic.pause || logic.PauseScreen.activeSelf);
    }

    [Fact]
    public void RestartIsOnlyOnTheGameOverScreenAndBuildsTheSceneAnew()
    {
        logicScript logic = Play();
        Assert.False(Game.Restart());
        Place<movePipe>(At(logic));
        // The gap scores 1 and the frames without input end the game, so the Restart button is
        // then on screen.
        Frames(60);
        Assert.Equal(1, logic.score);
        Assert.True(Game.Restart());
        // Restart rebuilt the scene, so the old logic object is gone and has to be looked up
        // again.
        logic = Game.Logic();
        Assert.Equal(0, logic.score);
        Assert.Equal("0", logic.scoreText.text);
        Assert.False(logic.GameOver || logic.GameOverScreen.activeSelf || logic.PauseScreen.activeSelf);
    }

    [Fact]
    public void PipesSpawnAtTheirRateAndHeightsAndScrollLeftFasterFromTen()
    {
        logicScript logic = Play();
        logic.player.playerInvincible = true;
        PipeSpawner spawner = All<PipeSpawner>()[0];
        Assert.Single(All<movePipe>());
        spawner.spawnrateMin = spawner.spawnrateMax = 4;
        // A timer above the rate makes the second pipe come at once; with both rates at 4 the
        // third follows 4 s later, 240 frames at 1/60 s, so it must appear between frame 238 and
        // 244.
        spawner.timer = 5;
        Frames(4 * 60 - 2);
        Assert.Equal(2, All<movePipe>().Count);
        Frames(6);
        Assert.Equal(3, All<movePipe>().Count);
        Assert.All(All<movePipe>(), p => Assert.InRange(p.transform.position.y, -spawner.offset, spawner.offset));

        movePipe pipe = All<movePipe>()[0];
        float x = pipe.transform.position.x;
        Frames(1);
        // 8 units per second is about 0.133 per frame, compared to 3 decimals.
        Assert.Equal(x - 8 * Time.deltaTime, pipe.transform.position.x, 3);
        logic.score = 20;
        // The frame between the score change and the measurement lets the scripts pick up the
        // faster settings first.
        Frames(1);
        x = pipe.transform.position.x;
        Frames(1);
        Assert.Equal(x - 10 * Time.deltaTime, pipe.transform.position.x, 3);
        Assert.Equal(new[] { 2f, 5f }, new[] { spawner.spawnrateMin, spawner.spawnrateMax });
        // One frame at 10 units per second carries the pipe to about -50.07, and after that frame
        // it is gone.
        pipe.transform.position = new Vector3(-49.9f, 0, 0);
        Frames(1);
        Assert.DoesNotContain(pipe, All<movePipe>());
    }

    [Fact]
    public void MovingPipesHalvesGoUpAndDownAndItsTriggerPicksOne()
    {
        logicScript logic = Play();
        All<PipeSpawner>()[0].spawnPipeThatMoves();
        // This frame runs the new pipe's Start before the start heights are read.
        Frames(1);
        Transform top = All<PipeThatMovesPipe3>()[0].transform;
        Transform bottom = All<PipeThatMovesPipe2>()[0].transform;
        // localPosition is relative to the scrolling pipe, so only each half's own up and down
        // motion shows.
        float topStart = top.localPosition.y;
        float bottomStart = bottom.localPosition.y;
        Frames(30);
        float topLow = top.localPosition.y;
        float bottomHigh = bottom.localPosition.y;
        Assert.True(topLow < topStart && bottomHigh > bottomStart);
        Frames(90);
        Assert.True(top.localPosition.y > topLow && bottom.localPosition.y < bottomHigh);

        PipeThatMovesTrigger trigger = All<PipeThatMovesTrigger>()[0];
        // Put on the player, the trigger picks one half; the check only requires the two flags to
        // differ.
        trigger.transform.position = At(logic);
        Frames(1);
        Assert.True(trigger.triggerPipe2 != trigger.triggerPipe3);
    }

    [Fact]
    public void ItemsSpawnBounceOffPipesTurnAtWallsLeaveTheirZoneAndPowerUpScoresFive()
    {
        logicScript logic = Play();
        ItemSpawner spawner = All<ItemSpawner>()[0];
        // Timers set to the rates make both items spawn within the next two frames.
        spawner.timerPowerUP = spawner.spawnratePowerUP;
        spawner.timerPowerDownSwitchGrafity = spawner.spawnratePowerDownSwitchGrafity;
        Frames(2);
        PowerDownSwitchUpsidedown powerDown = All<PowerDownSwitchUpsidedown>().Single();
        PowerUP powerUP = All<PowerUP>().Single();
        Assert.Equal(powerUP.direction * powerUP.speed, powerUP.grafity.linearVelocity);
        Assert.Equal(powerDown.direction * powerDown.speed, powerDown.grafity.linearVelocity);
        Place<movePipe>(new Vector3(0, 0, 0));
        float up = powerUP.direction.y;
        float down = powerDown.direction.y;
        // The pipe at the origin has its top pipe from y 5 to 45 and its bottom pipe from -45 to
        // -5, 4 wide; at 3.8 times its direction's y a 2-high item stands just short of the pipe
        // it heads for, and x -1 and 1.5 keep the two 2-wide items apart (-2 to 0 and 0.5 to 2.5).
        powerUP.transform.position = new Vector3(-1, 3.8f * up, 0);
        powerDown.transform.position = new Vector3(1.5f, 3.8f * down, 0);
        Frames(1);
        Assert.Equal(new[] { -up, -down }, new[] { powerUP.direction.y, powerDown.direction.y });
        // The left wall spans x -45.5 to -44.5, just beyond the item's left edge at -43.
        powerUP.transform.position = new Vector3(-42, 0, 0);
        Frames(15);
        Assert.True(powerUP.direction.x > 0 && powerUP.transform.position.x > -43);
        // Far beyond the right wall at x 45, the item is gone after one frame.
        powerUP.transform.position = new Vector3(79.9f, 0, 0);
        Frames(1);
        Assert.Empty(All<PowerUP>());

        spawner.timerPowerUP = spawner.spawnratePowerUP;
        Frames(2);
        // On the player, the power-up raises the score from 0 to 5 and is removed.
        Place<PowerUP>(At(logic));
        Frames(1);
        Assert.Equal(5, logic.score);
        Assert.Empty(All<PowerUP>());
    }

    [Fact]
    public void GravitySwitchTurnsGravityOverForTenSeconds()
    {
        logicScript logic = Play();
        logic.player.playerInvincible = true;
        ItemSpawner spawner = All<ItemSpawner>()[0];
        spawner.timerPowerDownSwitchGrafity = spawner.spawnratePowerDownSwitchGrafity;
        Frames(2);
        Place<PowerDownSwitchUpsidedown>(At(logic));
        // Space in the same frame as the pickup shows the reversal: gravity scale -8 and flap
        // speed -5 against the usual 8 and 5.
        Frames(1, KeyCode.Space);
        Assert.Equal(-8, logic.player.grafity.gravityScale);
        Assert.Equal(-5, logic.player.grafity.linearVelocity.y);
        Assert.True(spawner.PowerDOWNSwitchGrafityTEXT.activeSelf);
        // With the pickup frame, 1 + 540 frames is about 9 s, still switched; 62 more make 603
        // frames, about 10.05 s, by which time gravity is back.
        Frames(9 * 60);
        Assert.True(logic.switchGrafity && spawner.PowerDOWNSwitchGrafityTEXT.activeSelf);
        Frames(62);
        Assert.Equal(8, logic.player.grafity.gravityScale);
        Assert.False(spawner.PowerDOWNSwitchGrafityTEXT.activeSelf);
    }

    [Fact]
    public void StartTextScrollsLeftAndIsGonePastItsDeathZone()
    {
        Play();
        StartTextMove text = All<StartTextMove>()[0];
        float x = text.transform.position.x;
        Frames(1);
        Assert.True(text.transform.position.x < x);
        // Set near -70, one frame of scrolling left removes the text.
        text.transform.position = new Vector3(-69.95f, 0, 0);
        Frames(1);
        Assert.Empty(All<StartTextMove>());
    }
}
