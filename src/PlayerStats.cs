using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    public static float currentPlayerHealth;
    public static float maxPlayerHealth;
    public static float playerDamage;
    public static float playerSpeed;
    public static float playerCritChance;
    public static float playerCritMultiplier;
    public static float playerBlockChance;
    public static float playerHealingFactor;
    public static float playerAOEDamage;
    public static float playerLuck;
    public static float dashRecharge;
    public static int dashes;
    public static bool isAttacking;
    public static int commonCoins;
    public static int rareCoins;
    public static int legendaryCoins;
    public static int totalCommon;
    public static int totalRare;
    public static int totalLegendary;

    // Update is called once per frame
    void Update()
    {
        // The Ring's healing: playerHealingFactor health a second, never above the maximum.
        currentPlayerHealth = Mathf.Min(currentPlayerHealth + playerHealingFactor * Time.deltaTime, maxPlayerHealth);
    }

    public void ResetStats()
    {
        maxPlayerHealth = 20;
        currentPlayerHealth = maxPlayerHealth;
        playerDamage = 5;
        playerSpeed = 5;
        playerCritChance = 10;
        playerCritMultiplier = 1.5f;
        playerBlockChance = 0;
        playerHealingFactor = 0;
        playerAOEDamage = 0;
        // The coin tiers in EnemyScript.SpawnCoin are offset by luck - 20.
        playerLuck = 20;
        dashRecharge = 0;
        dashes = 2;
        isAttacking = false;
        commonCoins = 0;
        rareCoins = 0;
        legendaryCoins = 0;
        totalCommon = 0;
        totalRare = 0;
        totalLegendary = 0;
    }

    public void TakeDamage(float amount)
    {
        // A roll under the block chance blocks the whole hit.
        if (Random.Range(0, 100) < playerBlockChance)
        {
            return;
        }
        currentPlayerHealth -= amount;
        // At 0 health the run is over: the game stops and the cursor is freed for the restart and
        // quit buttons.
        if (currentPlayerHealth <= 0)
        {
            Time.timeScale = 0;
            Cursor.lockState = CursorLockMode.None;
        }
    }
}
