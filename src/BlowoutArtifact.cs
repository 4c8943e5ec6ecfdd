/*
 * When ready, spawns the blowout prefab at the player's position, hands it the player with the
 * size, duration and dash settings, and starts the cooldown.
 */
using UnityEngine;

public class BlowoutArtifact : Artifact
{
    [SerializeField]
    private GameObject _blowoutCenter;
    
    [SerializeField]
    private float _blowoutMaxSize;
    [SerializeField]
    private float _blowoutDuration;
    
    [SerializeField]
    private float _dashDurationTime;
    [SerializeField]
    private float _dashVelocity;

    public override void Activate()
    {
        if (_ready)
        {
            // The spawned object follows the player and pushes enemies by itself, and this class
            // keeps no reference to it.
            var bounceCenter = Instantiate(_blowoutCenter, _player.transform.position, Quaternion.identity);
            bounceCenter.GetComponent<BlowoutCenter>().Initialize(_player, _blowoutMaxSize, _blowoutDuration, _dashDurationTime, _dashVelocity);
            _ready = false;
        }
    }
}
