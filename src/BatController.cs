/*
 * Drives a bat that chases the player along x and, when the two are in different height bands,
 * flies between two scene points to change level. Each Update first picks a movement mode from the
 * current flags, then re-reads both heights and recomputes whether chasing is allowed, so the mode
 * uses the previous frame's levels. The isMovingUp and isMovingDown flags latch a climb or descent
 * once its vertical leg starts, so it finishes even if the level flags change midway. Attack
 * readiness is read from a second BatController on the attack area object.
 */
using UnityEngine;

public class BatController : MonoBehaviour
{
    private Animator animator;
    [SerializeField] private GameObject bat;
    [SerializeField] private GameObject attackArea;
    [SerializeField] private GameObject lowerPoint;
    [SerializeField] private GameObject upperPoint;
    [SerializeField] private bool playerOnGroundLevel = true;
    [SerializeField] private bool thisOnGroundLevel;
    [SerializeField] private bool moveTowardsPlayer = true;
    [SerializeField] private bool isMovingUp;
    [SerializeField] private bool isMovingDown;
    /// <summary>
    /// Set and cleared by this component's own trigger callbacks when the player enters or leaves
    /// its collider; the chase reads it from the attack area's component.
    /// </summary>
    public bool batCanAttack;

    // Start is called before the first frame update
    void Start()
    {
        animator = bat.GetComponent<Animator>();
        // These lookups replace any points assigned in the Inspector, so both named objects must
        // exist in the scene.
        upperPoint = GameObject.Find("BatUpperPoint");
        lowerPoint = GameObject.Find("BatLowerPoint");
    }

    // Update is called once per frame
    void Update()
    {
        animator.SetBool("batCanAttack", batCanAttack);
        // Chasing is chosen only when no vertical leg is in progress; otherwise a latched flag or
        // a level mismatch selects the descent or the climb.
        if (moveTowardsPlayer == true && isMovingDown == false && isMovingUp == false)
        {
            MoveTowardsPlayer();
        }
        else if (playerOnGroundLevel == true && thisOnGroundLevel == false || isMovingDown == true)
        {
            MoveTowardsLowerPoint();
        }
        else if (playerOnGroundLevel == false && thisOnGroundLevel == true || isMovingUp == true)
        {
            MoveTowardsUpperPoint();
        }
        CheckForPlayer();
        CheckThis();
        // Chasing is allowed only when both are in the same band, that is, when the two level
        // flags are equal.
        if (playerOnGroundLevel == true && thisOnGroundLevel == false || playerOnGroundLevel == false && thisOnGroundLevel == true)
        {
            moveTowardsPlayer = false;
        }
        else
        {
            moveTowardsPlayer = true;
        }

    }

    private void MoveTowardsPlayer()
    {
        // The chase halts while the attack area reports the player in reach, so the bat stays in
        // place to attack; it moves at 4 units per second along x only.
        if (attackArea.GetComponent<BatController>().batCanAttack == false && bat.transform.position.x != GameManager.player.transform.position.x)
        {
            bat.transform.position = Vector3.MoveTowards(bat.transform.position, new Vector3(GameManager.player.transform.position.x, bat.transform.position.y, 0), 4 * Time.deltaTime);
            // Turns toward the player; at equal x neither branch runs and the rotation is kept.
            if(GameManager.player.transform.position.x > bat.transform.position.x)
            {
                transform.rotation = new Quaternion(0,0,0,0);
            }
            if (GameManager.player.transform.position.x < bat.transform.position.x)
            {
                transform.rotation = new Quaternion(0, 180, 0, 0);
            }
        }
    }

    private void MoveTowardsUpperPoint()
    {
        // The climb first slides along x to the lower point's x, then rises to the upper point's
        // y. Exact float comparisons still end, because MoveTowards lands exactly on its target
        // once within one step.
        if (bat.transform.position.x != lowerPoint.transform.position.x)
        {
            bat.transform.position = Vector3.MoveTowards(bat.transform.position, new Vector3(lowerPoint.transform.position.x, bat.transform.position.y, 0), 4 * Time.deltaTime);
        }
        else if (bat.transform.position.y != upperPoint.transform.position.y)
        {
            bat.transform.position = Vector3.MoveTowards(bat.transform.position, new Vector3(bat.transform.position.x, upperPoint.transform.position.y, 0), 4 * Time.deltaTime);
            thisOnGroundLevel = false;
            isMovingUp = true;
        }
        // Clears the latch at the top, handing control back to chasing.
        if (bat.transform.position.y == upperPoint.transform.position.y)
        {
            isMovingUp = false;
            thisOnGroundLevel = false;
            moveTowardsPlayer = true;
        }
    }

    /// <summary>
    /// Mirrors the climb: along x to the upper point's x, then down to the lower point's y, at a
    /// fixed 0.01 units per frame rather than per second.
    /// </summary>
    private void MoveTowardsLowerPoint()
    {
        if (bat.transform.position.x != upperPoint.transform.position.x)
        {
            bat.transform.position = Vector3.MoveTowards(bat.transform.position, new Vector3(upperPoint.transform.position.x, bat.transform.position.y, 0), 0.01f);
            
        }
        else if (bat.transform.position.y != lowerPoint.transform.position.y)
        {
            bat.transform.position = Vector3.MoveTowards(bat.transform.position, new Vector3(bat.transform.position.x, lowerPoint.transform.position.y, 0), 0.01f);
            thisOnGroundLevel = true;
            isMovingDown = true;
        }
        if (bat.transform.position.y == lowerPoint.transform.position.y)
        {
            isMovingDown = false;
            thisOnGroundLevel = false;
            moveTowardsPlayer = true;
        }
    }

    /// <summary>
    /// The player counts as on ground level only strictly between y -1 and 5.
    /// </summary>
    private void CheckForPlayer()
    { 
        if (GameManager.player.transform.position.y > -1f && GameManager.player.transform.position.y < 5f)
        {
            playerOnGroundLevel = true;
        }
        else
        {
            playerOnGroundLevel = false;
        }
    }

    /// <summary>
    /// The bat's band, strictly between y -3 and 5, reaches lower than the player's.
    /// </summary>
    private void CheckThis()
    {
        if (bat.transform.position.y > -3f && bat.transform.position.y < 5f)
        {
            thisOnGroundLevel = true;
        }
        else
        {
            thisOnGroundLevel = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            batCanAttack = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            batCanAttack = false;
        }
    }
}
