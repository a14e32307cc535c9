/*
 * Launches a spinning card that arcs toward the player and, on touching them, deals damage through
 * the EnemyScript on its parent's first child, then removes itself. It also removes itself after
 * falling below y -10.
 */
using UnityEngine;

public class Card : MonoBehaviour
{
    private Transform hitBox;
    private float distance = 1;
    // Start is called before the first frame update
    void Start()
    {
        // Horizontal force grows with distance: a player 5 units to the right gives a push of 12
        // along x.
        distance = GameManager.player.transform.position.x - transform.position.x;
        GetComponent<Rigidbody2D>().AddForce(new Vector2(distance * 2.4f, 100));
    }

    private void Awake()
    {
        // Needs a parent at Awake, so the card must be instantiated under its launcher.
        hitBox = transform.parent.GetChild(0);
    }

    private void LateUpdate()
    {
        if(transform.position.y < -10)
        {
            Destroy(gameObject);
        }
        transform.Rotate(0, 0, 500 * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            hitBox.gameObject.GetComponent<EnemyScript>().CardLauncherAttack();
            Destroy(gameObject);
        }
    }
}
