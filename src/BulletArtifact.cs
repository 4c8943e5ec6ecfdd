/*
 * When ready, fires a bullet through the required Shooter from the player toward the mouse.
 */
using UnityEngine;

/**
 * Artifact that shoot
 */
[RequireComponent(typeof(Shooter))]
public class BulletArtifact : Artifact
{
    [SerializeField] 
    private GameObject _bulletPrefab;
    [SerializeField]
    private float _bulletSpeed;
    [SerializeField] 
    private int _damage;
    [SerializeField] 
    private Shooter _shooterScript;

    private void Start()
    {
        // Calling base.Start is needed because this Start hides the base one; without it the
        // player lookup and cooldown refill would not run.
        base.Start();
        _shooterScript = GetComponent<Shooter>();
    }

    public override void Activate()
    {
        if (_ready)
        {
            // Aims at the last mouse point that Player computed.
            _shooterScript.Shoot(_bulletPrefab, _player.transform.position, _player.GetComponent<Player>().GetMousePosition(), _bulletSpeed, _damage); 
            _ready = false;
        }
    }
}
