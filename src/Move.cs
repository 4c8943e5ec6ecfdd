using UnityEngine;

/**
 * Component that adds move to a character. 
 */
[RequireComponent(typeof(Rigidbody2D))]
public class Move : MonoBehaviour
{
    [SerializeField] 
    private bool _locked;

    [SerializeField]
    private bool _dash;
    [SerializeField]
    private float _speed;
    [SerializeField]
    private Vector2 _direction;
    [SerializeField]
    private Rigidbody2D _rigidbody2d;

    [SerializeField]
    private float _dashCooldownTime;
    [SerializeField]
    private float _dashCurrentTime;
    
    [SerializeField]
    private float _dashVelocity;
    
    private void Start()
    {
        _rigidbody2d = GetComponent<Rigidbody2D>();
        _rigidbody2d.gravityScale = 0;
        _dashCurrentTime = _dashCooldownTime;
    }

    private void FixedUpdate()
    {
        if (!_locked)
        {
            _rigidbody2d.MovePosition((Vector2) transform.position + _direction * (_speed * Time.fixedDeltaTime));
        }

        if (_dash)
        {
            _rigidbody2d.MovePosition((Vector2) transform.position + _direction * (_dashVelocity * Time.fixedDeltaTime));
            _dashCurrentTime -= Time.fixedDeltaTime;
        }

        if (_dashCurrentTime <= 0)
        {
            Unlock();
            _dash = false;
            _dashCurrentTime = _dashCooldownTime;
        }
    }

    /// <summary>
    /// Denies movement.
    /// </summary>
    public void Lock() => _locked = true;
    
    /// <summary>
    /// Allows movement.
    /// </summary>
    public void Unlock() => _locked = false;

    /// <summary>
    /// Checks is locked or not.
    /// </summary>
    /// <returns> True: locked.</returns>
    public bool Locked() => _locked;

    /// <summary>
    /// Initializes values of the components.
    /// </summary>
    /// <param name="speed"> Value of character speed. </param>
    public void Initialize(float speed) => _speed = speed;
    
    /// <summary>
    /// Changes the direction of character movement.
    /// </summary>
    /// <param name="direction"> Normalized vector of direction. </param>
    public void SetDirection(Vector2 direction)
    {
        if (!_locked)
        {
            _direction = direction.normalized;
        }
    }

    public void Dash(Vector2 direction, float velocity)
    {
        Lock();
        _dash = true;
        _direction = direction.normalized;
        _dashVelocity = velocity;
    }

    public void SetDashDurationTime(float cooldownTime)
    {
        _dashCooldownTime = cooldownTime;
        _dashCurrentTime = cooldownTime;
    }
}
