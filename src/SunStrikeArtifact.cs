/*
 * Drops a strike object at the player's last mouse point and gives it the size, delay and damage.
 * The strike applies the damage itself, and this class only starts the cooldown.
 */
using UnityEngine;

public class SunStrikeArtifact : Artifact
{
    [SerializeField]
    private GameObject _sunStrikeCenter;
    [SerializeField] 
    private float _sunStrikeSize;
    [SerializeField] 
    private float _sunStrikeDuration;

    [SerializeField]
    private int _damage;
    
    public override void Activate()
    {
        if (_ready)
        {
            var sunStrike = Instantiate(_sunStrikeCenter, _player.GetComponent<Player>().GetMousePosition(), Quaternion.identity);
            sunStrike.GetComponent<SunStrikeCenter>().Initialize(_sunStrikeSize, _sunStrikeDuration, _damage);
            _ready = false;
        }
    }
}
