/*
 * Forwards an attack to the EnemyScript on the assigned child, which deals its damage to the
 * player.
 */
using UnityEngine;

public class BatAttack : MonoBehaviour
{
    [SerializeField] private GameObject child;

    public void Attack()
    {
        child.GetComponent<EnemyScript>().BatAttack();
    }

}
