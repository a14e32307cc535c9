using UnityEngine;

public class CardLauncherScript : MonoBehaviour
{
    [SerializeField] private GameObject card;
    private float delay = 5;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spawns a card 4 units below the launcher every 5 seconds, counting from the first frame.
        if(delay > 0)
        {
            delay -= 1 * Time.deltaTime;
        }
        Attack();
    }

    private void Attack()
    {
        if(delay <= 0)
        {
            // The card is parented to the launcher, which Card.Awake relies on to find the hitbox.
            Instantiate(card, new Vector2(transform.position.x, transform.position.y - 4), transform.rotation, transform);
            delay = 5;
        }
    }
}
