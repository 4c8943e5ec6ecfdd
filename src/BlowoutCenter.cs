/*
 * Makes an expanding area that rides on the player. Each physics step it moves to the player's
 * position and scales linearly from 0 to _blowoutMaxSize over _blowoutDurationTime. It destroys
 * itself once that time is exceeded. Any object it touches that has a Move component and is not
 * tagged Player is dashed straight away from the centre. Initialize must run right after
 * Instantiate, because its values drive the growth.
 */
using UnityEngine;

public class BlowoutCenter : MonoBehaviour
{
    [SerializeField]
    private GameObject _player;
    
    [SerializeField]
    private float _blowoutMaxSize;
    [SerializeField]
    private float _blowoutDurationTime;
    [SerializeField]
    private float _blowoutCurrentTime;
    
    [SerializeField]
    private float _dashDurationTime;
    [SerializeField]
    private float _dashVelocity;

    public void Initialize(GameObject player, float blowoutMaxSize, float blowoutDurationTime, float dashDurationTime, float dashVelocity)
    {
        _player = player;
        _blowoutMaxSize = blowoutMaxSize;
        _blowoutDurationTime = blowoutDurationTime;
        _blowoutCurrentTime = 0;
        _dashDurationTime = dashDurationTime;
        _dashVelocity = dashVelocity;
    }

    private void Start()
    {
        transform.localScale = Vector3.zero;
    }

    private void FixedUpdate()
    {
        transform.position = _player.transform.position;
        // Growth is linear: with max size 6 and duration 2, size is 1.5 at 0.5 s and 6 at 2 s. Z
        // scale stays 0.
        float size = _blowoutCurrentTime * _blowoutMaxSize / _blowoutDurationTime;
        transform.localScale = new Vector3(size, size, 0);
        _blowoutCurrentTime += Time.fixedDeltaTime;
        if (_blowoutCurrentTime > _blowoutDurationTime)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.TryGetComponent<Move>(out var otherMove))
        {
            if (!other.CompareTag("Player"))
            {
                // The duration is set before Dash because Move counts the dash down from this
                // value.
                otherMove.SetDashDurationTime(_dashDurationTime);
                otherMove.Dash(other.transform.position - transform.position, _dashVelocity);   
            }
        }
    }
}
