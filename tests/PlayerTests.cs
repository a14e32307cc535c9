/*
 * Tests for the player on a fresh GameTest scene. They cover walking and its bounds, respawning
 * after a fall, jumping, dash charges, attacks and crits, contact damage, blocking, death, healing
 * and a full restart. Keys are held through Run or Host.Frame. The checks read positions, forces,
 * animator flags and the static PlayerStats and GameManager values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void WalkMovesBySpeedWithinTheRoomsBoundsAndAFallRespawns()
    {
        Run(1, "d");
        // The default speed of 5 times the 0.25 step is 1.25.
        Assert.Equal(PlayerStats.playerSpeed * Step, player.transform.position.x);
        Run(1, "a", "d");
        // Holding both directions cancels out, and the player stays at 1.25.
        Assert.Equal(1.25f, player.transform.position.x);
        MoveTo(player, 13, 0);
        Run(1, "d");
        // While the stage is inactive, x 13 is a wall.
        Assert.Equal(13f, player.transform.position.x);
        stage.SetActive(true);
        Run(2, "d");
        // With the stage active, the player can walk past 13.
        Assert.Equal(14.25f, player.transform.position.x);
        MoveTo(player, 66, 0);
        Run(1, "d");
        // At x 66 the active stage stops the player.
        Assert.Equal(66f, player.transform.position.x);
        MoveTo(player, 5, -11);
        Run(1);
        // A fall below y -11 sends the player back to the origin.
        Assert.Equal(Vector3.zero, player.transform.position);
    }

    [Fact]
    public void JumpPushesUpOnlyWhileOnTheGround()
    {
        var floor = Program.Box(Program.Make("Floor", 0, -1, null, "Ground"), 10, 1);
        var body = player.GetComponent<Rigidbody2D>();
        Run(1, "w");
        // One jump from the floor pushes up with a force of 5.
        Assert.Equal(new Vector2(0, 5), body.totalForce);
        MoveTo(floor, 0, -5);
        // This frame lets the player leave the moved floor before the next jump is tried.
        Run(1);
        Run(1, "w");
        // In the air, the force stays at 5, and no second push is added.
        Assert.Equal(new Vector2(0, 5), body.totalForce);
    }

    [Fact]
    public void DashMovesBySpeedWithTwoChargesThatComeBackAfterFourSeconds()
    {
        Run(1, "left shift", "d");
        // A dash adds the speed of 5 on top of the 1.25 walk step.
        Assert.Equal(1.25f + PlayerStats.playerSpeed, player.transform.position.x);
        Run(1);
        Run(1, "left shift");
        Run(1);
        Run(1, "left shift", "a");
        // After three dash presses, both charges are spent.
        Assert.Equal(0, PlayerStats.dashes);
        Assert.Equal(5f, player.transform.position.x);
        Run(11);
        // The charges stay at 0 through 11 more frames, and one comes back on the next frame.
        Assert.Equal(0, PlayerStats.dashes);
        Run(1);
        Assert.Equal(1, PlayerStats.dashes);
    }

    [Fact]
    public void AttackHitsEnemiesInRangeOnceInHalfASecondAndCritsMultiply()
    {
        Spawn(Program.Enemy("Target", 100, 1, coins), 1, 0);
        var animator = player.GetComponent<Animator>();
        // A crit chance of -1 never crits, so the first hit deals exactly playerDamage.
        PlayerStats.playerCritChance = -1;
        Host.Frame(0.1f);
        Host.Frame(0.1f, "Fire1");
        Assert.Equal(PlayerStats.playerDamage, GameManager.totalDamageDealt);
        Host.Frame(0.1f);
        Assert.True(animator.GetBool("isAttacking"));
        Host.Frame(0.1f, "Fire1");
        // A second press 0.2 seconds later deals no damage.
        Assert.Equal(PlayerStats.playerDamage, GameManager.totalDamageDealt);
        Host.Frame(0.1f);
        // The attack flag is cleared by 0.4 seconds after the press.
        Assert.False(animator.GetBool("isAttacking"));
        Run(1);
        PlayerStats.playerCritChance = 100;
        Host.Frame(0.1f, "Fire1");
        // With a certain crit, the total becomes playerDamage times one plus the multiplier.
        Assert.Equal(PlayerStats.playerDamage * (1 + PlayerStats.playerCritMultiplier), GameManager.totalDamageDealt);
    }

    [Fact]
    public void TouchingAnEnemyCostsItsDamageUnlessBlockedAndCanEndTheRun()
    {
        Spawn(Program.Enemy("Target", 100, 4, coins), 5, 0);
        // Reenter makes the player touch the enemy anew, and health falls from 20 to 15.
        Reenter(5);
        Assert.Equal(15f, PlayerStats.currentPlayerHealth);
        PlayerStats.playerBlockChance = 100;
        Reenter(5);
        // Full block chance stops the damage.
        Assert.Equal(15f, PlayerStats.currentPlayerHealth);
        PlayerStats.playerBlockChance = 0;
        PlayerStats.currentPlayerHealth = 5;
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Reenter(5);
        // Contact at 5 health ends the run: time stops and the cursor is unlocked.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void HealingFactorHealsEachSecondUpToTheMaximum()
    {
        PlayerStats.playerHealingFactor = 2;
        PlayerStats.currentPlayerHealth = 15;
        Run(4);
        // Four frames make one second, and health goes from 15 to 17.
        Assert.Equal(17f, PlayerStats.currentPlayerHealth);
        Run(12);
        // Healing stops at the maximum of 20.
        Assert.Equal(20f, PlayerStats.currentPlayerHealth);
    }

    [Fact]
    public void RestartResetsTheRunAndBuildsTheSceneAnew()
    {
        SceneManager.builders.Clear();
        // The builder recreates the scene, so the MainHub check below can pass.
        SceneManager.builders.Add(Program.BuildScene);
        GameManager.stage = 4;
        GameManager.kills = 3;
        GameManager.totalTime = 50;
        GameManager.totalDamageDealt = 80;
        PlayerStats.maxPlayerHealth = 30;
        PlayerStats.currentPlayerHealth = 0;
        PlayerStats.playerLuck = 40;
        PlayerStats.playerBlockChance = 5;
        PlayerStats.dashes = 0;
        PlayerStats.commonCoins = 2;
        Time.timeScale = 0;
        GameManager.gameManager.RestartGame();
        // The run counters reset to zero and time runs again.
        Assert.Equal(new object[] { 0, 0, 0, 0f, 1f }, new object[] { GameManager.stage, GameManager.kills, GameManager.totalTime, GameManager.totalDamageDealt, Time.timeScale });
        // Health and luck go back to 20, block chance to 0, dashes to 2 and coins to 0.
        Assert.Equal(new object[] { 20f, 20f, 20f, 0f, 2, 0 }, new object[] { PlayerStats.maxPlayerHealth, PlayerStats.currentPlayerHealth, PlayerStats.playerLuck, PlayerStats.playerBlockChance, PlayerStats.dashes, PlayerStats.commonCoins });
        Assert.False((bool)player);
        // The old player is destroyed and replaced by a new one.
        Assert.NotSame(player, GameManager.player);
        Assert.True((bool)GameObject.Find("MainHub"));
    }
}
