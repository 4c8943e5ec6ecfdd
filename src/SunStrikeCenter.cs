/*
 * Runs a delayed area strike. Start scales the object to _sunStrikeSize. After _sunStrikeDuration
 * seconds it damages every Enemy-tagged collider within half that size, then destroys itself.
 * Initialize must run before Start so that the scale uses the passed size.
 */
using UnityEngine;

public class SunStrikeCenter : MonoBehaviour
{
    [SerializeField] 
    private float _sunStrikeSize;
    [SerializeField] 
    private float _sunStrikeDuration;
    [SerializeField] 
    private float _sunStrikeCurrentTime;

    [SerializeField]
    private int _damage;

    public void Initialize(float sunStrikeSize, float sunStrikeDuration, int damage)
    {
        _sunStrikeSize = sunStrikeSize;
        _sunStrikeDuration = sunStrikeDuration;
        _sunStrikeCurrentTime = 0;
        _damage = damage;
    }
    
    private void Start()
    {
        transform.localScale = new Vector3(_sunStrikeSize, _sunStrikeSize, 1);
    }

    private void FixedUpdate()
    {
        _sunStrikeCurrentTime += Time.fixedDeltaTime;
        if (_sunStrikeCurrentTime >= _sunStrikeDuration)
        {
            // The radius is half the size, to match the scaled width: size 4 hits within 2 units.
            var enemies = Physics2D.OverlapCircleAll(transform.position, _sunStrikeSize / 2);
            if (enemies.Length != 0)
            {
                foreach (Collider2D enemy in enemies)
                {
                    if (enemy.CompareTag("Enemy"))
                    {
                        // The damage lands once, on the step when the delay runs out.
                        enemy.GetComponent<Health>().TakeDamage(_damage);
                    }
                }
            }
            Destroy(gameObject);
        }
        
    }
}
