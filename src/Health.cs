using System;
using UnityEngine;

/**
 * Component that adds health to a character.
 */
public class Health : MonoBehaviour
{
    [SerializeField] 
    private float _maxHealth;

    [SerializeField] 
    private float _currentHealth;

    [SerializeField] 
    private bool _isInvincible;
    
    [SerializeField]
    private float _temporaryHealth;

    [SerializeField] 
    private Action _death;
    
    /// <summary>
    /// Initializes values of the component.
    /// </summary>
    /// <param name="maxHealth"> The maximum amount of health. </param>
    /// <param name="isInvincible"> Invincible character or not. </param>
    /// <param name="death"> An action that needs to be called when character death. </param>
    public void Initialize(float maxHealth, bool isInvincible, Action death)
    {
        _maxHealth = maxHealth;
        _currentHealth = _maxHealth;
        _isInvincible = isInvincible;
        _death = death;
    }


    /// <summary>
    /// Subtract or add damage to character.
    /// </summary>
    /// <param name="damage"> Amount of damage. </param>
    public void TakeDamage(float damage)
    {
        if (!_isInvincible && _currentHealth > 0)
        {
            _temporaryHealth -= damage;
            if (_temporaryHealth < 0)
            {
                _currentHealth += _temporaryHealth;
                _temporaryHealth = 0;
            }
            if (_currentHealth <= 0)
                Die();
        }
    }
    
    /// <summary>
    /// Returns amount of temporary health.
    /// </summary>
    public float GetTemporaryHealth() => _temporaryHealth;

    /// <summary>
    /// Sets amount of temporary health.
    /// </summary>
    /// <param name="health"> Amount of temporary health. </param>
    public void SetTemporaryHealth(float health) => _temporaryHealth = health;
    
    public void DeleteTemporaryHealth() => _temporaryHealth = 0;
    
    /// <summary>
    /// Character dies. 
    /// </summary>
    public void Die() => _death.Invoke();
    
    /// <summary>
    /// Returns the maximum amount of health.
    /// </summary>
    public float GetMaxHealth() => _maxHealth;

    /// <summary>
    /// Sets the maximum amount of health.
    /// </summary>
    public void SetMaxHealth(float health) => _maxHealth = health;

    /// <summary>
    /// Returns current amount of health.
    /// </summary>
    public float GetCurrentHealth() => _currentHealth;

    /// <summary>
    /// Set action that needs to be called when character dies.
    /// </summary>
    public void SetDieAction(Action action) => _death = action;
}
