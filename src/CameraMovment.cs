/*
 * Keeps the camera on the player's x, clamped between two bounds, at its current height and a z of
 * -1; the door calls the two settings methods to switch bounds, zoom and height between hub and
 * stage.
 */
using UnityEngine;

public class CameraMovment : MonoBehaviour
{
    private GameObject player;
    public float leftBound;
    public float rightBound;
    private Vector3 newPosition;
    
    void Start()
    {
        player = GameObject.FindWithTag("Player");
    }

    void Update()
    {
        newPosition = new Vector3(player.transform.position.x, transform.position.y, -1);
        // With bounds -1.25 and 1.25, a player at x 3 puts the camera at 1.25.
        if(player.transform.position.x < leftBound)
        {
            newPosition = new Vector3(leftBound, transform.position.y, -1);
        }

        if (player.transform.position.x > rightBound)
        {
            newPosition = new Vector3(rightBound, transform.position.y, -1);
        }

        transform.position = newPosition;
    }

    /// <summary>
    /// The height is set here because Update keeps whatever y the camera already has.
    /// </summary>
    public void HubSettings()
    {
        rightBound = 1.25f;
        leftBound = -1.25f;
        GetComponent<Camera>().orthographicSize = 7.5f;
        transform.position = new Vector3(transform.position.x, 0, -1);
    }

    public void StageSettings()
    {
        rightBound = 49.8f;
        leftBound = 2.8f;
        GetComponent<Camera>().orthographicSize = 10f;
        transform.position = new Vector3(transform.position.x, 2.5f, -1);
    }
}
