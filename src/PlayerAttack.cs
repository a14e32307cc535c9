/*
 * Tracks enemies inside the player's attack trigger and hits all of them on Fire1, with a
 * half-second cooldown. The attacking flag used for animation is set on each swing and cleared
 * once less than a quarter second of cooldown is left.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    [SerializeField] private List<GameObject> enemies = new List<GameObject>();
    public float attackDelay = 0;

    public List<GameObject> GetColliders()
    {
        return enemies;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1") && attackDelay <= 0)
        {
            // The cooldown starts even when no enemy is in range.
            attackDelay = 0.5f;
            PlayerStats.isAttacking = true;
            // One crit roll covers every enemy in range; a roll of 0–99 under critChance crits.
            if (enemies.Count > 0)
            {
                // One roll applies to every enemy hit: crit damage is damage times the multiplier,
                // e.g. 4 × 1.5 = 6 each.
                if (Random.Range(0, 100) < PlayerStats.playerCritChance)
                {
                    for(int i = 0; i < enemies.Count; i++)
                    {
                        enemies[i].GetComponent<EnemyScript>().TakeDamage(PlayerStats.playerDamage * PlayerStats.playerCritMultiplier);
                    }
                    
                }
                else
                {
                    for (int i = 0; i < enemies.Count; i++)
                    {
                        enemies[i].GetComponent<EnemyScript>().TakeDamage(PlayerStats.playerDamage);
                    }
                }
            }

        }
        if(attackDelay > 0)
        {
            attackDelay -= 1 * Time.deltaTime;
            // Starting from 0.5, the flag clears about 0.25 seconds after the swing.
            if (attackDelay < 0.25f)
            {
                PlayerStats.isAttacking = false;
            }
            
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only objects with an EnemyScript are listed, and each only once.
        if(enemies.Contains(other.gameObject) == false && other.gameObject.GetComponent<EnemyScript>())
        {
            enemies.Add(other.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Any leaving object is removed; Remove does nothing if it was never listed.
        enemies.Remove(other.gameObject);
    }
}
