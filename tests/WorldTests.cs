/*
 * Tests for the world on a fresh GameTest scene. They cover the doors between the hub and the
 * stage, the elevator, camera following, the stage timer and the enemy spawner. Each test builds
 * its objects with Program helpers, moves the player or sets GameManager statics, and runs frames.
 * Reenter is used where a trigger must see the player enter again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void DoorsLeadIntoTheStageAndBackOnlyOnceItIsCleared()
    {
        var hub = Program.Make("MainHub", 0, 0);
        var camera = Program.MainCamera().GetComponent<Camera>();
        var hubDoor = Program.Doors(hub, stage, 3);
        var stagePrompt = hubDoor.stageDoor.GetComponent<DoorScript>().Text;
        MoveTo(player, 3, 0);
        Run(1);
        // Standing at the hub door shows its prompt.
        Assert.True(hubDoor.Text.activeSelf);
        Run(1, "e");
        Assert.True(stage.activeSelf);
        Assert.False(hub.activeSelf);
        // Entering the stage starts stage 1 with a 30-second timer and widens the camera to size
        // 10.
        Assert.Equal((1, 30, 10f), (GameManager.stage, GameManager.stageTimer, camera.orthographicSize));
        Reenter(3);
        // The stage door stays closed while the timer runs.
        Assert.False(stagePrompt.activeSelf);
        GameManager.stageTimer = 0;
        GameManager.count = 1;
        Reenter(3);
        // It also stays closed while an enemy is counted.
        Assert.False(stagePrompt.activeSelf);
        GameManager.count = 0;
        Reenter(3);
        // With the timer and the count both at zero, the door prompt shows.
        Assert.True(stagePrompt.activeSelf);
        PlayerStats.currentPlayerHealth = 3;
        PlayerStats.dashes = 0;
        Run(1, "e");
        Assert.True(hub.activeSelf);
        // Going back to the hub restores full health and both dashes and sets the camera size back
        // to 7.5.
        Assert.Equal((20f, 2, 7.5f), (PlayerStats.currentPlayerHealth, PlayerStats.dashes, camera.orthographicSize));
    }

    [Fact]
    public void ElevatorMovesThePlayerToItsDestinationOncePerSecond()
    {
        Program.Elevator(null, 2, 0, 8);
        MoveTo(player, 2, 0);
        // This frame lets the elevator see the player before "e" is pressed.
        Run(1);
        Run(1, "e");
        Assert.Equal(new Vector3(2, 8, 0), player.transform.position);
        MoveTo(player, 2, 0);
        Run(1);
        Run(1, "e");
        // A second use takes the player back down to y 0.
        Assert.Equal(new Vector3(2, 0, 0), player.transform.position);
    }

    [Fact]
    public void CameraFollowsThePlayersXWithinTheRoomsBounds()
    {
        var camera = Program.MainCamera();
        MoveTo(player, 1, 3);
        Run(1);
        // The camera follows x only, keeping y at 0 and z at -1.
        Assert.Equal(new Vector3(1, 0, -1), camera.transform.position);
        MoveTo(player, 10, 0);
        Run(1);
        // With the stage inactive, the camera's x is held within ±1.25.
        Assert.Equal(1.25f, camera.transform.position.x);
        MoveTo(player, -10, 0);
        Run(1);
        Assert.Equal(-1.25f, camera.transform.position.x);
    }

    [Fact]
    public void StageTimerCountsWholeSecondsDownToZero()
    {
        GameManager.stageTimer = 2;
        Run(1);
        // One frame takes the timer from 2 to 1 and adds a second to the total time.
        Assert.Equal((1, 1), (GameManager.stageTimer, GameManager.totalTime));
        Run(3);
        // The next tick comes only once a full second has passed.
        Assert.Equal(1, GameManager.stageTimer);
        Run(1);
        Assert.Equal((0, 2), (GameManager.stageTimer, GameManager.totalTime));
        Run(8);
        // At zero, the timer and the total time both stop.
        Assert.Equal((0, 2), (GameManager.stageTimer, GameManager.totalTime));
    }

    [Fact]
    public void SpawnerPlacesEnemiesOnlyFarFromThePlayerWhileTheStageRuns()
    {
        var prefab = Host.Prefab("Enemy");
        var spawner = Program.Make("EnemySpawner", 0, 0).AddComponent<EnemySpawner>();
        Program.Set(spawner, "spawns", new[] { prefab, prefab, prefab });
        // Every spawn point but the last is within 10 units of the player.
        spawner.spawnPoints = new[] { Program.Make("Near", 5, 0), Program.Make("Far", 20, 0) };
        GameManager.stageTimer = 30;
        Run(40);
        var spawned = Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name == "Enemy(Clone)").ToList();
        Assert.NotEmpty(spawned);
        // Each spawned enemy appears at the far point, 20 units from the player.
        Assert.All(spawned, t => Assert.Equal(new Vector3(20, 0, 0), t.position));
        Assert.Equal(spawned.Count, GameManager.count);
        GameManager.stageTimer = 0;
        Run(40);
        // No enemy is spawned while the timer is zero.
        Assert.Equal(spawned.Count, GameManager.count);
    }
}
