/*
 * Makes a die hop toward the player: time spent grounded accumulates, and once it reaches three
 * seconds Update turns toward the player, pushes up and sideways, and resets the count.
 */
using UnityEngine;

public class DiceController : MonoBehaviour
{
    private Rigidbody2D rb;
    private float timer;
    private bool isGrounded;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Timer() advances the count as a side effect, so each call adds another frame's time.
        if (Timer() >= 3)
        {
            if(GameManager.player.transform.position.x > transform.position.x)
            {
                transform.rotation = new Quaternion(0, 0, 0, 0);
                rb.AddForce(new Vector2(100, 1300));
            }
            else
            {
                transform.rotation = new Quaternion(0, 180, 0, 0);
                rb.AddForce(new Vector2(-100, 1300));
            }
            
            timer = 0;
        }
    }

    public float Timer()
    {
        // Time in the air does not count, so a hop's flight delays the next one.
        if (isGrounded)
        {
            timer += 1 * Time.deltaTime;
        }

        return timer;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Ground"  && isGrounded == false)
        {
            isGrounded = true;
        }
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        // Leaving any Ground object clears the flag, even if another Ground object is still
        // touching.
        if (other.gameObject.tag == "Ground")
        {
            isGrounded = false;
        }
    }
}
