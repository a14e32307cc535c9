/*
 * Switches the player between the hub and a stage when the prompt is showing and E is pressed.
 * Entering a stage swaps the active roots, door colliders and camera layout, starts a 30 second
 * stage timer and raises the stage number. Leaving needs no counted enemies left and the timer run
 * out, and it restores full health and two dashes.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour
{
    public GameObject mainHub;
    public GameObject stage;
    public GameObject Text;
    public GameObject mainHubDoor;
    public GameObject stageDoor;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Text.activeSelf && Input.GetKeyDown("e"))
        {
            if (mainHub.activeSelf)
            {
                // Only the door of the area being entered keeps an enabled collider, so only it
                // can show the prompt there.
                mainHubDoor.GetComponent<BoxCollider2D>().enabled = false;
                stageDoor.GetComponent<BoxCollider2D>().enabled = true;
                mainHub.SetActive(false);
                stage.SetActive(true);
                Camera.main.GetComponent<CameraMovment>().StageSettings();
                GameManager.stageTimer = 30;
                GameManager.stage++;
            }
            else if(GameManager.count <= 0 && GameManager.stageTimer <= 0)
            {
                mainHubDoor.GetComponent<BoxCollider2D>().enabled = true;
                stageDoor.GetComponent<BoxCollider2D>().enabled = false;
                mainHub.SetActive(true);
                stage.SetActive(false);
                Camera.main.GetComponent<CameraMovment>().HubSettings();
                GameManager.stageTimer = 0;
                PlayerStats.currentPlayerHealth = PlayerStats.maxPlayerHealth;
                PlayerStats.dashes = 2;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // The prompt appears only when the stage is clear and its timer is over; leaving the
        // trigger always hides it.
        if (other.gameObject.tag == "Player" && GameManager.count <= 0 && GameManager.stageTimer <= 0)
        {
            Text.SetActive(true);

        }

    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Text.SetActive(false);
        }
    }
}
