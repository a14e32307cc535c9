using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    Animator animator;
    Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Animator parameters are not updated while paused or slowed, so the animation keeps its
        // last state.
        if (Time.timeScale == 1)
        {
            animator.SetBool("isMoving", GetComponent<PlayerMovment>().isMoving);
            animator.SetBool("isAttacking", PlayerStats.isAttacking);
        }
    }
}
