/*
 * Sets up enemies. Awake wires Health so that death destroys the object, sets Move's speed, takes
 * Look, and finds the player and the player's Inventory. Subclasses call Move each step to steer
 * toward the player and face them. SetElite enlarges the enemy and raises its health by half. It
 * also swaps the death action to EliteDeath, which gives the player a random artifact before
 * destroying the enemy.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class Enemy : MonoBehaviour
{
    [Header("Parameters")] 
    [SerializeField]
    private int _health;
    [SerializeField]
    private float _speed;
    [SerializeField]
    protected int _damage;
    [SerializeField]
    private GameObject _palyer;
    [SerializeField] 
    private bool _isElite;
    
    [Header("Scripts")]
    [SerializeField]
    private Health _healthScript;
    [SerializeField]
    private Move _moveScript;
    [SerializeField]
    private Look _lookScript;
    [SerializeField] 
    private Inventory _inventoryScript;

    private void Awake()
    {
        _healthScript = GetComponent<Health>();
        _healthScript.Initialize(_health, false, () =>
        {
            Destroy(gameObject);
        });
        _moveScript = GetComponent<Move>();
        _moveScript.Initialize(_speed);
        _lookScript = GetComponent<Look>();
        _palyer = GameObject.Find("Player");
        _inventoryScript = _palyer.GetComponent<Inventory>();
    }

    private void EliteDeath()
    {
        // The integer Random.Range excludes its upper bound, so with 5 artifacts the index is 0–4.
        int number = UnityEngine.Random.Range(0, _inventoryScript.GetAllArtifacts().Length);
        _inventoryScript.AddArtifact(_inventoryScript.GetAllArtifacts()[number]);
        Destroy(gameObject);
    }
    
    protected void Move()
    {
        Vector3 target = _palyer.transform.position;
        _moveScript.SetDirection(target - transform.position);
        _lookScript.LookAt(target);
    }
    

    public void SetElite()
    {
        _isElite = true;
        transform.localScale *= 1.5f;
        // Initialize also resets current health to the new maximum, so a maximum of 10 becomes 15
        // at full health even if damage was already taken.
        _healthScript.Initialize(_healthScript.GetMaxHealth() * 1.5f, false, EliteDeath);
    }
    
}
