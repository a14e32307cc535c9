/*
 * Stores enemy base stats in an asset and applies scaled copies to a live enemy whose sprite and
 * lifetime belong to a separate parent object. Taking damage flashes the parent red for a quarter
 * second; death may drop a coin based on luck, counts a kill and lowers the live enemy count.
 * While the player has area damage, each enemy within 7 units takes it once a second.
 */
using UnityEngine;

/// <summary>
/// Base values read by SetStats; each enemy keeps its own scaled copies in its fields.
/// </summary>
[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObject/Enemy", order = 1)]
public class EnemyData : ScriptableObject
{
    public float enemyHealth;
    public float enemyDamage;
}

public class EnemyScript : MonoBehaviour
{
    public EnemyData enemyData;

    [SerializeField] private GameObject parent;
    [SerializeField] private GameObject commonCoin;
    [SerializeField] private GameObject rareCoin;
    [SerializeField] private GameObject legendaryCoin;
    public bool enemyCanBeHit;

    [SerializeField] private float enemyHealth;
    private float enemyDamage;
    private float aoeTimer;
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        SetStats();
    }

    private void OnAwake()
    {
        SetStats();
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down the red flash and restores the parent's color when it ends.
        if(timer > 0)
        {
            timer -= 1 * Time.deltaTime;
            if (timer < 0)
            {
                timer = 0;
                parent.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255);
            }
        }

        // Skipped whenever timeScale is not 1, such as while paused at 0.
        if(PlayerStats.playerAOEDamage > 0 && Time.timeScale == 1)
        {
            aoeTimer -= 1 * Time.deltaTime;
            if (aoeTimer <= 0 && Vector2.Distance(GameManager.player.transform.position, transform.position) <= 7)
            {
                TakeDamage(PlayerStats.playerDamage * PlayerStats.playerAOEDamage);
                aoeTimer = 1;
            }
        }
    }

    private void LateUpdate()
    {
        if(parent.transform.position.y < -10)
        {
            GameManager.count--;
            Destroy(parent);
        }
    }

    private void SetStats()
    {
        // Stage/7 is integer division, so the exponent is 0 for stages 0–6 and Pow adds 1: base
        // health 10 gives 11, at stage 7 it gives 20, at stage 14 it gives 110. Damage uses
        // stage/12 the same way.
        enemyHealth = Mathf.RoundToInt(enemyData.enemyHealth + Mathf.Pow(enemyData.enemyHealth, GameManager.stage/7));
        enemyDamage = Mathf.RoundToInt(enemyData.enemyDamage + Mathf.Pow(enemyData.enemyDamage, GameManager.stage/12));
    }

    public void TakeDamage(float amount)
    {
        enemyHealth -= amount;
        // The full hit counts toward the total, even the part beyond remaining health.
        GameManager.totalDamageDealt += amount;
        parent.GetComponent<SpriteRenderer>().color = new Color(255, 0, 0);
        timer = 0.25f;
        if (enemyHealth <= 0)
        {
            SpawnCoin();
            GameManager.kills++;
            GameManager.count--;
            Destroy(parent);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameManager.player.GetComponent<PlayerStats>().TakeDamage(enemyDamage);
        }
    }

    public void BatAttack()
    {
        GameManager.player.GetComponent<PlayerStats>().TakeDamage(enemyDamage);
    }

    public void CardLauncherAttack()
    {
        GameManager.player.GetComponent<PlayerStats>().TakeDamage(enemyDamage);
    }

    private void SpawnCoin()
    {
        // The first roll, 0–99, drops a coin only when it is at most luck. A second roll picks the
        // tier: with luck 20 the thresholds are 5 and 25, so 6% legendary, 20% rare and 74% common
        // among drops.
        int roll = UnityEngine.Random.Range(0, 100);
        if (roll <= PlayerStats.playerLuck)
        {
            roll = UnityEngine.Random.Range(0, 100);
            if (roll <= (5 + (PlayerStats.playerLuck - 20)/5))
            {
                Instantiate(legendaryCoin, parent.transform.position, transform.rotation);
                return;
            }

            if (roll <= 25 + (PlayerStats.playerLuck - 20)/10)
            {
                Instantiate(rareCoin, parent.transform.position, transform.rotation);
                return;
            }

            Instantiate(commonCoin, parent.transform.position, transform.rotation);
        }
    }
}
