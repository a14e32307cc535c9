/*
 * Applies a pickup's effect when the player touches it, chosen by the itemType string set in the
 * Inspector, then destroys the pickup. Coins raise a spendable count and a running total; other
 * items change static player stats and pass their sprite to the Ui. Start must run before
 * collection, since it fetches the Ui and the sprite.
 */
using UnityEngine;

public class ItemScript : MonoBehaviour
{
    public PlayerStats playerStats;
    public Ui ui;
    private Sprite sprite;
    
    [SerializeField] private string itemType;
    
    // Start is called before the first frame update
    void Start()
    {
        playerStats = GameObject.FindWithTag("Player").GetComponent<PlayerStats>();
        ui = GameObject.FindWithTag("UI").GetComponent<Ui>();
        sprite = GetComponent<SpriteRenderer>().sprite;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CollectItem()
    {
        // Each check is its own if, but one string can match only one; an unknown string changes
        // nothing yet still destroys the item.
        if(itemType == "CommonCoin")
        {
            PlayerStats.commonCoins++;
            PlayerStats.totalCommon++;

        }
        if (itemType == "RareCoin")
        {
            PlayerStats.rareCoins++;
            PlayerStats.totalRare++;

        }
        if (itemType == "LegendaryCoin")
        {
            PlayerStats.legendaryCoins++;
            PlayerStats.totalLegendary++;

        }
        if (itemType == "Water")
        {
            PlayerStats.playerSpeed += 0.5f;

            ui.Water(sprite);

        }
        if (itemType == "FuzzyDice")
        {
            // Adds 1 only while the chance is under 50, so from a whole number it stops at 50.
            if (PlayerStats.playerBlockChance < 50)
            {
                PlayerStats.playerBlockChance += 1f;
            }

            ui.Dice(sprite);
        }
        if (itemType == "Ring")
        {
            PlayerStats.playerHealingFactor += 0.1f;

            ui.Ring(sprite);

        }
        if (itemType == "Jack")
        {
            PlayerStats.playerCritChance += 5f;

            ui.Jack(sprite);

        }
        // Queen, Necklace and Ace raise max health and also refill current health to the new max.
        if (itemType == "Queen")
        {
            PlayerStats.maxPlayerHealth += 4f;
            PlayerStats.currentPlayerHealth = PlayerStats.maxPlayerHealth;

            ui.Queen(sprite);
        }
        if (itemType == "King")
        {
            PlayerStats.playerDamage += 1f;

            ui.King(sprite);

        }
        if (itemType == "SunGlasses")
        {
            PlayerStats.playerCritMultiplier += 0.1f;
            ui.Glasses(sprite);
        }
        if (itemType == "Necklace")
        {
            // A 10% boost: a max of 20 becomes 22.
            PlayerStats.maxPlayerHealth *= 1.1f;
            PlayerStats.currentPlayerHealth = PlayerStats.maxPlayerHealth;
      
            ui.Necklace(sprite);
        }
        if (itemType == "PoolStick")
        {
            PlayerStats.playerDamage += 5f;

            ui.Pool(sprite);
        }
        if (itemType == "Ace")
        {
            PlayerStats.playerCritChance += 10f;
            PlayerStats.maxPlayerHealth += 8f;
            PlayerStats.currentPlayerHealth = PlayerStats.maxPlayerHealth;
            PlayerStats.playerDamage += 2f;

            ui.Ace(sprite);
        }
        if (itemType == "GlassDiamond")
        {
            // Multiplies current damage, so order matters: damage 10 with King then Diamond gives
            // 16.5, with Diamond then King gives 16.
            PlayerStats.playerDamage *= 1.5f;
            ui.Diamond(sprite);

        }
        if (itemType == "DeckOfCards")
        {
            PlayerStats.playerAOEDamage += 0.1f;
            ui.Deck(sprite);
        }
        if (itemType == "Phone")
        {
            PlayerStats.playerLuck += 5f;
            ui.Phone(sprite);
        }

        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            CollectItem();
        }
    }


}
