/*
 * Moves the player from keyboard input: A and D walk, W jumps while grounded, and Left Shift
 * dashes. Update runs walking, jumping and dashing in that order; LateUpdate then clamps the
 * position to the bounds and sets the right bound for hub or stage. Dashes recharge one every four
 * seconds up to two, kept in PlayerStats where the door refills them.
 */
using UnityEngine;

public class PlayerMovment : MonoBehaviour
{
    public PlayerStats playerStats;
    Animator animator;
    [SerializeField] private GameObject stage;
    Vector3 move;
    private bool isGrounded = true;
    private bool movingRight = true;
    public float jumpForce = 5f;
    public bool isMoving;
    [SerializeField] private float leftBound;
    [SerializeField] private float rightBound;

    void Start()
    {
        playerStats = GameObject.FindWithTag("Player").GetComponent<PlayerStats>();
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        Walk();
        Jump();
        Dash();
    }

    private void LateUpdate()
    {
        PlayerCorrection();
        // PlayerCorrection runs first, so the clamp uses the right bound chosen on the previous
        // frame.
        if (stage.activeSelf == true)
        {
            rightBound = 66.4f;
        }
        else
        {
            rightBound = 13.8f;
        }
    }

    private void Walk()
    {

        move = Vector3.zero;
        if (Input.GetKey("d"))
        {
            move = new Vector3(PlayerStats.playerSpeed * Time.deltaTime, 0, 0);
            if(movingRight == false && Time.timeScale == 1)
            {
                movingRight = true;
                transform.rotation = new Quaternion(0, 0, 0, 0);
            }
            
        }
        if (Input.GetKey("a"))
        {
            move = new Vector3(-(PlayerStats.playerSpeed * Time.deltaTime), 0, 0);
            if (movingRight == true && Time.timeScale == 1)
            {
                movingRight = false;
                transform.rotation = new Quaternion(0, 180, 0, 0);
            }

        }
        // D is read before A, but holding both cancels the step entirely.
        if (Input.GetKey("d") && Input.GetKey("a"))
        {
            move = Vector2.zero;
        }

        // A step that would cross a bound is dropped whole rather than shortened, so the player
        // stops just short of it.
        if(transform.position.x + move[0] < leftBound)
        {
            move[0] = 0;
        }

        if (transform.position.x + move[0] > rightBound)
        {
            move[0] = 0;
        }

        transform.position += move;
        if (Input.GetKey("a") || Input.GetKey("d"))
        {
            isMoving = true;
        }
        else
        {
            isMoving = false;
        }

        animator.SetBool("isGrounded", isGrounded);


    }
    private void Jump()
    {
        // Jumps only at timeScale 1, so W is ignored while paused.
        if (Input.GetKeyDown("w") && isGrounded == true && Time.timeScale == 1)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jumpForce));

        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            isGrounded = true;
        }

    }
    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            isGrounded = false;
        }

    }

    private void Dash()
    {
        // Recharge time builds only below two charges; after using both, one returns after 4
        // seconds and the other after 8.
        if (PlayerStats.dashes < 2)
        {
            PlayerStats.dashRecharge += 1 * Time.deltaTime;
            if (PlayerStats.dashRecharge >= 4)
            {
                PlayerStats.dashes++;
                PlayerStats.dashRecharge = 0;
            }
        }


        // A charge is spent even with no direction held; with both held the two shifts cancel.
        if (Input.GetKeyDown(KeyCode.LeftShift) && PlayerStats.dashes > 0)
        {
            PlayerStats.dashes--;
            Debug.Log(PlayerStats.dashes);
            if (Input.GetKey("a"))
            {
                // Dash distance in units equals playerSpeed and may pass a bound until LateUpdate
                // clamps it.
                transform.position = new Vector2(transform.position.x - PlayerStats.playerSpeed, transform.position.y);
            }

            if (Input.GetKey("d"))
            {
                transform.position = new Vector2(transform.position.x + PlayerStats.playerSpeed, transform.position.y);
            }

        }

    }
    

    private void PlayerCorrection()
    {
        if (transform.position.x < leftBound)
        {
            transform.position = new Vector3(leftBound, transform.position.y, 0);
        }
        if (transform.position.x > rightBound)
        {
            transform.position = new Vector3(rightBound, transform.position.y, 0);
        }
        // Falling below y -10 returns the player to the origin.
        if (transform.position.y < -10)
        {
            transform.position = Vector3.zero;
        }
    }
}
