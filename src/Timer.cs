/*
 * Counts down from _cooldownTime by the physics step while _start is set; nothing here resets the
 * timer or reads its value.
 */
using UnityEngine;

/**
 * Component that creates a timer.
 */
public class Timer : MonoBehaviour
{
    
    [SerializeField]
    private float _cooldownTime;
    [SerializeField]
    private float _currentTime;
    [SerializeField] 
    private bool _start;
    
    private void Start()
    {
        _currentTime = _cooldownTime;
    }

    private void FixedUpdate()
    {
        if (_start)
        {
            _currentTime -= Time.fixedDeltaTime;
        }
    }
}
