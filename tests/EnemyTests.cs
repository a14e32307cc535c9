/*
 * Tests for enemy behaviour, each on a fresh scene built by GameTest and advanced in
 * quarter-second frames by Run. One test covers a plain enemy's stats, its hit tint, its death
 * into a coin and its fall out of the world. The others cover area damage and the dice, bat and
 * card launcher enemies. Each check reads the enemy's state, the player's health or the
 * GameManager counters after a set number of frames.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    [Fact]
    public void EnemyTakesItsStatsFromItsDataAndStageAndDiesIntoACoin()
    {
        // At stage 12, the data's 10 health and 3 damage read back after one frame as 20 and 6.
        // The count of 2 stands for the enemies alive.
        GameManager.stage = 12;
        GameManager.count = 2;
        // Luck is at 100 so that the kill drops a coin, which is counted as the single ItemScript
        // below.
        PlayerStats.playerLuck = 100;
        var prefab = Program.Enemy("Target", 10, 3, coins);
        var enemy = Spawn(prefab, 5, 0);
        var script = enemy.transform.GetChild(0).GetComponent<EnemyScript>();
        Run(1);
        Assert.Equal((20f, 6f), (Get<float>(script, "enemyHealth"), Get<float>(script, "enemyDamage")));
        script.TakeDamage(5);
        // A hit that does not kill tints the sprite red.
        Assert.Equal(new Color(255, 0, 0), enemy.GetComponent<SpriteRenderer>().color);
        script.TakeDamage(15);
        Run(1);
        // The second hit brings the total damage to 20, the full health, so the enemy is gone one
        // frame later.
        Assert.False((bool)enemy);
        Assert.Equal((1, 1), (GameManager.kills, GameManager.count));
        Assert.Single(Object.FindObjectsOfType<ItemScript>());
        // An enemy below y -11 is removed without a kill: the count falls to 0 while kills stays
        // at 1.
        Spawn(prefab, 5, -11);
        Run(1);
        Assert.Equal((1, 0), (GameManager.kills, GameManager.count));
    }

    [Fact]
    public void AreaDamageHitsEnemiesWithinSevenUnitsOnceASecond()
    {
        PlayerStats.playerAOEDamage = 0.5f;
        var prefab = Program.Enemy("Target", 100, 1, coins);
        var near = Spawn(prefab, 6, 0).transform.GetChild(0).GetComponent<EnemyScript>();
        var far = Spawn(prefab, 8, 0).transform.GetChild(0).GetComponent<EnemyScript>();
        Run(1);
        // The enemy at 6 units is hit on the first frame, going from 101 to 98.5, while the enemy
        // at 8 units is never hit and keeps 101.
        Assert.Equal(98.5f, Get<float>(near, "enemyHealth"));
        Run(3);
        // Four frames make one second, so no second hit comes yet.
        Assert.Equal(98.5f, Get<float>(near, "enemyHealth"));
        Run(1);
        // The second hit comes on the fifth frame, 1.25 seconds in, and takes another 2.5.
        Assert.Equal(96f, Get<float>(near, "enemyHealth"));
        Assert.Equal(101f, Get<float>(far, "enemyHealth"));
    }

    [Fact]
    public void DiceJumpsTowardThePlayerAfterThreeGroundedSeconds()
    {
        Program.Box(Program.Make("Floor", 0, -1, null, "Ground"), 20, 1);
        var dice = Spawn(Program.Dice(coins), -3, 0);
        var body = dice.GetComponent<Rigidbody2D>();
        Run(8);
        // Eight frames are two grounded seconds, too soon for a jump.
        Assert.Equal(Vector2.zero, body.totalForce);
        Run(4);
        // By three seconds the dice has pushed right and up, toward the player at the origin.
        Assert.Equal(new Vector2(100, 1300), body.totalForce);
        Assert.Equal(new Quaternion(0, 0, 0, 0), dice.transform.rotation);
    }

    [Fact]
    public void BatChasesThePlayerAttacksInRangeAndClimbsToTheUpperBand()
    {
        Program.Make("BatUpperPoint", 3, 8);
        Program.Make("BatLowerPoint", 3, 0);
        var bat = Spawn(Program.Bat(coins), 8, 0);
        Run(1);
        // The bat moves one unit in one quarter-second frame toward the player.
        Assert.Equal(7f, bat.transform.position.x);
        Assert.Equal(new Quaternion(0, 180, 0, 0), bat.transform.rotation);
        Run(10);
        // The bat stops at x 2, which is in attack range, and its animator is set to attack.
        Assert.Equal(2f, bat.transform.position.x);
        Assert.True(bat.GetComponent<Animator>().GetBool("batCanAttack"));
        bat.GetComponent<BatAttack>().Attack();
        // One attack takes the player's health from 20 to 17.
        Assert.Equal(17f, PlayerStats.currentPlayerHealth);
        MoveTo(player, 0, 8);
        Run(30);
        // With the player at the upper point's height, the bat climbs to y 8 within 30 frames.
        Assert.Equal(8f, bat.transform.position.y);
    }

    [Fact]
    public void CardLauncherThrowsCardsThatHitThePlayerOrFallAway()
    {
        Spawn(Program.CardLauncher(coins), 4, 4);
        Run(19);
        // No card is thrown in the first 19 frames.
        Assert.Empty(Object.FindObjectsOfType<Card>());
        Run(1);
        // The first card appears on the 20th frame, five seconds in, at the launcher's x and at
        // ground level.
        var card = Assert.Single(Object.FindObjectsOfType<Card>());
        Assert.Equal(new Vector3(4, 0, 0), card.transform.position);
        Run(1);
        // The card is pushed left, toward the player at the origin.
        Assert.True(card.GetComponent<Rigidbody2D>().totalForce.x < 0);
        MoveTo(player, 4, 0);
        Run(1);
        // Touching the card costs the player 4 health and removes the card.
        Assert.Equal(16f, PlayerStats.currentPlayerHealth);
        Assert.Empty(Object.FindObjectsOfType<Card>());
        MoveTo(player, 0, 0);
        Run(20);
        // A card moved below y -11 is removed.
        MoveTo(Assert.Single(Object.FindObjectsOfType<Card>()).gameObject, 4, -11);
        Run(1);
        Assert.Empty(Object.FindObjectsOfType<Card>());
    }
}
