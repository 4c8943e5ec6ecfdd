/*
 * Dashes the player along its last input direction, setting the duration on Move first because
 * Dash counts down from it.
 */
using UnityEngine;

/**
 * Artifact that creates dash
 */
public class DashArtifact : Artifact
{
    [SerializeField] 
    private float _dashDurationTime;
    [SerializeField] 
    private float _dashVelocity;

    public override void Activate()
    {
        if (_ready)
        {
            _player.GetComponent<Move>().SetDashDurationTime(_dashDurationTime);
            _player.GetComponent<Player>().Dash(_dashVelocity);
            _ready = false;
        }
    }
}
