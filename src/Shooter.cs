using UnityEngine;

/**
 * Component that allows a character to shoot.
 */
public class Shooter : MonoBehaviour
{
    /// <summary>
    /// It creates a bullet and sets the direction to it.
    /// </summary>
    /// <param name="missile"> Bullet prefab. </param>
    /// <param name="from"> Point from which bullet is fired</param>
    /// <param name="to"> Point to which bullet is fired</param>
    /// <param name="speed"> Speed of the missile.</param>
    /// <param name="damage"> Damage of the missile.</param>
    public void Shoot(GameObject missile, Vector2 from, Vector2 to, float speed, int damage)
    {
        var bullet = Instantiate(missile, new Vector3(from.x, from.y, 0), Quaternion.identity);
        bullet.GetComponent<Bullet>().SetDamage(damage);
        bullet.AddComponent<Look>().LookAt(new Vector3(to.x, to.y, 0));
        var moveScript = bullet.GetComponent<Move>();
        moveScript.Initialize(speed);
        moveScript.SetDirection(to - from);
    }
}
