/*
 * Chases the player every physics step and deals _damage to the player's Health each time a
 * collision with them starts.
 */
using UnityEngine;

public class Enemy_1 : Enemy
{
    void FixedUpdate()
    {
        Move();
    }
    
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.CompareTag("Player"))
        {
            other.gameObject.GetComponent<Health>().TakeDamage(_damage);
        }
    }
}
