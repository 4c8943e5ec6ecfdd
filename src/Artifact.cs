/*
 * Gives each artifact a shared cooldown. Subclasses set _ready to false when they fire.
 * FixedUpdate then counts _currentTime down by the physics step until it reaches zero, marks the
 * artifact ready and refills the timer. Start looks up the player object by name.
 */
using UnityEngine;

/**
 * Base class for all artifacts.
 */
public class Artifact : MonoBehaviour
{
    [SerializeField]
    protected GameObject _player;
    
    // Whether the artifact is usable.
    [SerializeField]
    protected bool _ready = true;
    
    [SerializeField]
    protected float _cooldownTime;
    [SerializeField]
    protected float _currentTime;
    
    [SerializeField]
    protected int _level = 1;

    protected void Start()
    {
        _player = GameObject.Find("Player");
        _currentTime = _cooldownTime;
    }

    protected void FixedUpdate()
    {
        if (!_ready)
        {
            _currentTime -= Time.fixedDeltaTime;
        }
        // This is checked even while ready, so a _cooldownTime of 0 or less keeps the artifact
        // ready every step.
        if (_currentTime <= 0)
        {   
            _ready = true;
            _currentTime = _cooldownTime;
        }
    }

    public void LevelUp()
    {
        _level++;
    }

    public virtual void Activate()
    {
    }

    /// <summary>
    /// Returns the fraction of the cooldown still left. With _cooldownTime 4 and 1 second elapsed
    /// it returns 3/4 = 0.75, and it returns 1 while ready.
    /// </summary>
    public float GetAverageCooldown() => _currentTime / _cooldownTime;
}
