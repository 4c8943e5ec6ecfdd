/*
 * Handles the player's input. Awake sets up Health (death only logs), Move's speed, Look and
 * Inventory. Each frame, unless locked, it reads the movement axes and keeps the last non-zero
 * direction for dashes. It steers Move unless Move is locked, projects the mouse onto the z = 0
 * plane and turns to face it. A mouse click fires the left or right active artifact. The inventory
 * UI keys are read even while locked. Artifacts get the mouse point and trigger dashes through
 * this class.
 */
using UnityEngine;

/**
 * Character controlled by player.
 */
[RequireComponent(typeof(Look))]
public class Player : MonoBehaviour
{
    [SerializeField] 
    private Vector3 _mousePosition;
    
    [Header("Parameters")]
    [SerializeField]
    private int _health;
    [SerializeField]
    private float _speed;

    [SerializeField] 
    private Vector2 _lastDirection;

    [SerializeField] 
    private bool _lock;

    [Header("Scripts")]
    [SerializeField]
    private Health _healthScript;
    [SerializeField]
    private Move _moveScript;
    [SerializeField]
    private Look _lookScript;
    [SerializeField]
    private Inventory _inventoryScript;
    [SerializeField] 
    private InventoryUI _inventoryUIScript;

    private void Awake()
    {
        _healthScript = GetComponent<Health>();
        _healthScript.Initialize(_health, false, () =>
        {
            Debug.Log("Player die");
        });
        _moveScript = GetComponent<Move>();
        _moveScript.Initialize(_speed);
        _lookScript = GetComponent<Look>();
        _inventoryScript = GetComponent<Inventory>();
    }
    
    void Update()
    {
        if (!_lock)
        {
            var direction = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
            // Only non-zero input is kept, so a dash with no key held goes in the last direction
            // pressed.
            if (direction != Vector2.zero)
            {
                _lastDirection = direction;
            }
            // This is skipped while Move is locked during a dash, so input does not overwrite the
            // dash direction.
            if (!_moveScript.Locked())
            {
                Move(direction);
            }
            CalculateMousePosition();
            Rotate();
            // Because of the else-if, a left click wins when both buttons go down in the same
            // frame.
            if (Input.GetMouseButtonDown(0))
            {
                _inventoryScript.ActivateLeft();
            }
            else if (Input.GetMouseButtonDown(1))
            {
                _inventoryScript.ActivateRight();
            }
        }
        if (Input.GetKeyDown(KeyCode.I))
        {
            _inventoryUIScript.OpenInventory();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            _inventoryUIScript.CloseInventory();
        }
    }

    /// <summary>
    /// Turns the character to the mouse.
    /// </summary>
    private void Rotate()
    {
        _lookScript.LookAt(_mousePosition);
    }
    
    /// <summary>
    /// Changes the character's movement direction.
    /// </summary> 
    /// <param name="direction"> Normalized vector of direction. </param>
    private void Move(Vector2 direction) => _moveScript.SetDirection(direction);
    
    /// <summary>
    /// Calculates the position of the mouse.
    /// </summary>
    private void CalculateMousePosition()
    {
        // The plane passes through the origin facing along z, so the mouse point lands at z = 0.
        var plane = new Plane(Vector3.forward, Vector3.zero);
        var ray = Camera.main!.ScreenPointToRay(Input.mousePosition);
        var rayDistance = 0f;
        // If the ray misses the plane, the previous mouse point is kept.
        if (plane.Raycast(ray, out rayDistance))
        {
            _mousePosition = ray.GetPoint(rayDistance);
        }
    }

    /// <summary>
    /// This uses the last non-zero input, which is zero until a movement key has been pressed.
    /// </summary>
    public void Dash(float velocity) => _moveScript.Dash(_lastDirection, velocity);

    public Vector3 GetMousePosition() => _mousePosition;

    public void Lock() => _lock = true;
    public void Unlock() => _lock = false;
}
