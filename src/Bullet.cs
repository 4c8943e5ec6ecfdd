/*
 * When it touches an Enemy-tagged trigger, the bullet deals _damage to that object's Health and
 * destroys itself; it ignores other colliders.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField]
    private int _damage;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            other.GetComponent<Health>().TakeDamage(_damage);
            Destroy(gameObject);
        }
    }

    public void SetDamage(int damage) => _damage = damage;
}
