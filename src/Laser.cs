/*
 * Draws a beam anchored on the player that points at the mouse each physics step. The beam stops
 * at the first hit on the Other layer within _laserLength. It damages enemies inside its box
 * trigger every step until _laserDuration passes, then destroys itself. Look rotates the object
 * toward the mouse, so each step only the beam length is updated. Initialize must run before
 * Start, which reads _palyer and _laserWidth.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
    [SerializeField]
    private GameObject _palyer;

    [SerializeField]
    private LineRenderer _lineRenderer;
    
    [SerializeField]
    private float _laserLength;
    [SerializeField]
    private float _laserWidth;
    [SerializeField]
    private float _laserRotateSpeed;
    [SerializeField]
    private float _laserDuration;
    [SerializeField]
    private float _laserCurrentDuration;
    
    [SerializeField]
    private float _damage;

    [SerializeField]
    private BoxCollider2D _collider;

    [SerializeField]
    private Look _lookScript;

    [SerializeField]
    private Transform _targetPoint;
    
    private void Start()
    {
        _lineRenderer = GetComponent<LineRenderer>();
        _collider = GetComponent<BoxCollider2D>();
        _lookScript = GetComponent<Look>();
        _lineRenderer.widthMultiplier = _laserWidth;
        transform.position = _palyer.transform.position;
        _targetPoint.position = Vector3.up;
    }

    public void Initialize(GameObject palyer, float laserLength, float laserWidth, float laserRotateSpeed, float laserDuration, float damage)
    {
        _palyer = palyer;
        _laserLength = laserLength;
        _laserWidth = laserWidth;
        _laserRotateSpeed = laserRotateSpeed;
        _laserDuration = laserDuration;
        _damage = damage;
    }

    private void FixedUpdate()
    {
        _laserCurrentDuration += Time.fixedDeltaTime;
        Vector3 point = _palyer.GetComponent<Player>().GetMousePosition();
        // Only the Other layer is raycast, so objects on other layers do not shorten the beam.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, (point - transform.position).normalized, _laserLength, LayerMask.GetMask("Other"));
        // The mouse z is flattened to 0 and the beam starts at full length along that direction,
        // so length begins at about _laserLength.
        Vector3 targetPoint = (new Vector3(point.x, point.y, 0) - transform.position).normalized * _laserLength + transform.position;
        float length = Vector2.Distance(transform.position, targetPoint);
        if (hit)
        {   
            // Shortens the beam to the hit distance: a wall 3 units away with a length of 5 gives
            // a 3-unit beam.
            if (Vector2.Distance(hit.point, transform.position) <= _laserLength)
            {
                length = Vector2.Distance(hit.point, transform.position);
            }
        }
        RenderLine(length); 
        _lookScript.LookAt(point);
        if (_laserCurrentDuration >= _laserDuration)
        {
            Destroy(gameObject);
        }
    }

    private void RenderLine(float length)
    {
        transform.position = _palyer.transform.position;
        // The second point is placed straight up at the given length, and the box is centred at
        // half that length to cover the same span. For example, length 4 puts the centre at 2 with
        // height 4.
        _lineRenderer.SetPosition(1, new Vector3(0, length, 0));
        _collider.offset = new Vector2(0, length / 2);
        _collider.size = new Vector2(_laserWidth, length);
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            // Damage is scaled by the fixed step, so _damage is per second: with 10 and 0.02 s
            // steps, each call deals 0.2.
            other.GetComponent<Health>().TakeDamage(_damage * Time.fixedDeltaTime);
        }
    }
}
