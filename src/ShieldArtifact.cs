/*
 * Gives the player _temporaryHealth, which Health uses up before normal health, and clears it
 * after _shieldDuration seconds.
 */
using UnityEngine;

public class ShieldArtifact : Artifact
{
    [SerializeField]
    private float _temporaryHealth;

    [SerializeField]
    private float _shieldDuration;
    
    [SerializeField]
    private float _shieldCurrentDuration;
    
    [SerializeField]
    private bool _active;
    
    protected void FixedUpdate()
    {
        // Calling the base FixedUpdate keeps the cooldown running, because this method hides the
        // base one.
        base.FixedUpdate();
        if (_active)
        {
            _shieldCurrentDuration += Time.fixedDeltaTime;
            if (_shieldCurrentDuration >= _shieldDuration)
            {
                _active = false;
                // Any shield left over is removed even if it was not used up.
                _player.GetComponent<Health>().DeleteTemporaryHealth();
                _shieldCurrentDuration = 0;
            }
        }
    }
    
    public override void Activate()
    {
        if (_ready)
        {
            _player.GetComponent<Health>().SetTemporaryHealth(_temporaryHealth);
            _active = true;
            _ready = false;
        }
    }
}
