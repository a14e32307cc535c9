/*
 * Holds the run's shared static state and steps the stage timer down once a second while it is
 * above zero, adding each step to the total time. The player and its Rigidbody2D are looked up in
 * both Awake and Start, and ResetStats clears all counters and the player's stats each time.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager gameManager;
    
    public static GameObject player;
    public static Rigidbody2D rb;

    public static int stage;
    public static int stageTimer;
    public static int totalTime;
    public static float totalDamageDealt;
    public static int kills;
    private float timer;
    public static  int count;

    private void Awake()
    {
        player = GameObject.FindWithTag("Player");
        rb = player.GetComponent<Rigidbody2D>();

        gameManager = this;

        ResetStats();
    }

    void Start()
    {
        player = GameObject.FindWithTag("Player");
        rb = player.GetComponent<Rigidbody2D>();

        gameManager = this;

        ResetStats();

        Cursor.lockState = CursorLockMode.Locked;
    }

    void Update()
    {
        if(stageTimer > 0)
        {
            timer -= 1 * Time.deltaTime;
            // The private timer starts at 0, so a new stage's first step happens on its first
            // frame; later steps follow a second apart.
            if (timer <= 0)
            {
                timer = 1;
                stageTimer--;
                totalTime++;
            }
        }
    }

    public void ResetStats()
    {
        player.GetComponent<PlayerStats>().ResetStats();
        stage = 0;
        stageTimer = 0;
        totalTime = 0;
        totalDamageDealt = 0;
        kills = 0;
        count = 0;
        Time.timeScale = 1f;

        Cursor.lockState = CursorLockMode.Locked;
    }

    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Clears the stats, reloads build index 0, then sets timeScale to 1.
    /// </summary>
    public void RestartGame()
    {
        ResetStats();
        SceneManager.LoadScene(0);
        Time.timeScale = 1;
    }
}
