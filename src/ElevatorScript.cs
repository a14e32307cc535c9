using UnityEngine;

public class ElevatorScript : MonoBehaviour
{
    [SerializeField] private GameObject thisElevator;
    [SerializeField] private Vector3 destination;
    [SerializeField] private GameObject text;
    /// <summary>
    /// Static, so one cooldown is shared by every elevator; this keeps an arrival on top of another
    /// elevator from sending the player straight back.
    /// </summary>
    private static float timer;
    private static int lastFrame;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(text.activeSelf == true && Input.GetKeyDown("e") && timer <= 0)
        {
            GameManager.player.transform.position = destination;
            // One second cooldown, counted down in Update by one elevator a frame.
            timer = 1f;
        }
        if (timer > 0 && lastFrame != Time.frameCount)
        {
            lastFrame = Time.frameCount;
            timer -= 1 * Time.deltaTime;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            text.SetActive(true);
        }

    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            text.SetActive(false);
        }

    }
}
