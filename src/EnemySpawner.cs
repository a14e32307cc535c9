/*
 * Spawns random enemies at a random spawn point while the stage timer runs. A cooldown counts down
 * each frame; once it is at or below a threshold that depends on the stage, a batch of one to
 * three is attempted. Each enemy actually spawned resets the cooldown and raises the live count
 * the door checks.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    [SerializeField] private GameObject[] spawns = new GameObject[3];
    public GameObject[] spawnPoints;
    public GameObject dice;
    public GameObject chip;
    public GameObject card;
    public float spawnDelay = 4;
    private float timer;
    private int randomEnemy;
    private int pickSpawner;
    private int batch = 1;
 
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Timer();
        if(GameManager.stage <= 60)
        {
            // Stage/30 is integer division, so the threshold is 0 up to stage 29, 1 for 30–59 and
            // 2 at 60, shortening the wait; past 60 it stays 2.
            if (timer <= GameManager.stage / 30 && GameManager.stageTimer > 0)
            {
                SpawnEnemy();
            }
        }
        else if (timer <= 2f && GameManager.stageTimer > 0)
        {
            SpawnEnemy();
        }
    }

    private void SpawnEnemy()
    {
        if (GameManager.stage >= 30)
        {
            // Roll 0–99: 0–30 gives 3 (31%), 31–80 gives 2 (50%), 81–99 gives 1 (19%).
            int roll = UnityEngine.Random.Range(0, 100);
            if (roll <= 30)
            {
                batch = 3;
            }
            else if (roll <= 80)
            {
                batch = 2;
            }
            else
            {
                batch = 1;
            }
        }
        else if (GameManager.stage >= 20)
        {
            // Here 0–10 gives 3 (11%), 11–40 gives 2 (30%), the rest gives 1 (59%).
            int roll = UnityEngine.Random.Range(0,100);
            if (roll <= 10)
            {
                batch = 3;
            }
            else if(roll <= 40)
            {
                batch = 2;
            }
            else
            {
                 batch = 1;
            }

        }
        else if (GameManager.stage >= 10)
        {
            int roll = UnityEngine.Random.Range(0, 100);
            if (roll <= 20)
            {
                batch = 2;
            }
            else
            {
                batch = 1;
            }

        }
        else
        {
            batch = 1;
        }


        // Random.Range on ints excludes the upper end, so this picks from every spawn point.
        pickSpawner = UnityEngine.Random.Range(0, spawnPoints.Length);
        // Every enemy of a batch uses the same point; if it is within 10 units of the player none
        // spawn, the cooldown stays as it was, and a spawn is tried again next frame.
        for (int i = 0; i < batch; i++)
        {
            if (Vector2.Distance(spawnPoints[pickSpawner].transform.position, GameManager.player.transform.position) > 10)
            {
                // Picks one of the three prefabs in spawns.
                randomEnemy = UnityEngine.Random.Range(0, 3);
                Instantiate(spawns[randomEnemy], spawnPoints[pickSpawner].transform.position, transform.rotation);
                timer = spawnDelay;
                GameManager.count++;
            }
        }
    }

    private void Timer()
    {
        if (timer > 0)
        {
            timer -= 1 * Time.deltaTime;
        }
    }


}
