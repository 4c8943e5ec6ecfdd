/*
 * When ready, spawns a laser object and hands it the player plus the length, width, rotate speed,
 * duration and damage. The laser then runs on its own, and this class only starts the cooldown.
 */
using UnityEngine;
using UnityEngine.PlayerLoop;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class LaserArtifact : Artifact
{
    [SerializeField]
    private GameObject _laser;

    [SerializeField] 
    private float _laserDuration;
    [SerializeField]
    private float _laserLength;
    [SerializeField]
    private float _laserWidth;
    [SerializeField]
    private float _laserRotateSpeed;

    [SerializeField]
    private float _damage;
    
    public override void Activate()
    {
        if (_ready)
        {
            var laser = Instantiate(_laser);
            laser.GetComponent<Laser>().Initialize(_player, _laserLength, _laserWidth, _laserRotateSpeed, _laserDuration, _damage);
            _ready = false;
        }
    }
}
