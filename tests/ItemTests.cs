/*
 * Tests for item pickups, on a fresh scene from GameTest. The theory places one item of each type
 * beside the player at the origin and runs one frame. It then checks the listed stat changes, the
 * removal of the item and the first HUD slot. The fact places three pickups to test how the HUD
 * stacks a repeated item and assigns slots.
 */
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    /// <summary>
    /// Each row gives an item type followed by pairs of a PlayerStats field name and the value
    /// expected after the pickup.
    /// </summary>
    [Theory]
    [InlineData("Water", "playerSpeed", 5.5f)]
    [InlineData("FuzzyDice", "playerBlockChance", 1f)]
    [InlineData("Ring", "playerHealingFactor", 0.1f)]
    [InlineData("Jack", "playerCritChance", 15f)]
    [InlineData("Queen", "maxPlayerHealth", 24f, "currentPlayerHealth", 24f)]
    [InlineData("King", "playerDamage", 6f)]
    [InlineData("SunGlasses", "playerCritMultiplier", 1.6f)]
    [InlineData("Necklace", "maxPlayerHealth", 22f, "currentPlayerHealth", 22f)]
    [InlineData("PoolStick", "playerDamage", 10f)]
    [InlineData("Ace", "playerCritChance", 20f, "maxPlayerHealth", 28f, "currentPlayerHealth", 28f, "playerDamage", 7f)]
    [InlineData("GlassDiamond", "playerDamage", 7.5f)]
    [InlineData("DeckOfCards", "playerAOEDamage", 0.1f)]
    [InlineData("Phone", "playerLuck", 25f)]
    [InlineData("CommonCoin", "commonCoins", 1, "totalCommon", 1)]
    [InlineData("RareCoin", "rareCoins", 1, "totalRare", 1)]
    [InlineData("LegendaryCoin", "legendaryCoins", 1, "totalLegendary", 1)]
    public void PickingUpAnItemChangesItsStatsAndShowsItOnTheHud(string itemType, params object[] stats)
    {
        // Health starts at 10, so the rows for Queen, Necklace and Ace show that current health is
        // raised to the new maximum.
        PlayerStats.currentPlayerHealth = 10;
        var item = Program.Item(Program.Make(itemType, 1, 0), itemType);
        Run(1);
        for (int i = 0; i < stats.Length; i += 2)
        {
            // Values are compared as floats to three decimals, so integer coin counters and float
            // stats share one check.
            Assert.Equal(System.Convert.ToSingle(stats[i + 1]), System.Convert.ToSingle(typeof(PlayerStats).GetField((string)stats[i]).GetValue(null)), 3);
        }
        Assert.False((bool)item);
        // Coins leave the first slot empty, and any other item shows its own sprite there.
        Assert.Equal(itemType.EndsWith("Coin") ? null : itemType, slots[0].sprite?.name);
    }

    [Fact]
    public void HudCountsARepeatPickAndGivesANewItemTheNextSlot()
    {
        var water = new Sprite { name = "Water" };
        foreach (var itemType in new[] { "Water", "Ring", "Water" })
        {
            var item = Program.Item(Program.Make(itemType, 1, 0), itemType);
            if (itemType == "Water")
            {
                // Both Water pickups share one sprite, so the first slot can be checked against
                // that same sprite.
                item.GetComponent<SpriteRenderer>().sprite = water;
            }
        }
        Run(1);
        // The repeated Water stays in slot 0 with a count of 2, and Ring takes slot 1 with a count
        // of 1.
        Assert.Equal((water, "2"), (slots[0].sprite, slots[0].GetComponent<UnityEngine.UI.Text>().text));
        Assert.Equal(("Ring", "1"), (slots[1].sprite.name, slots[1].GetComponent<UnityEngine.UI.Text>().text));
        Assert.Null(slots[2].sprite);
    }
}
