using UnityEngine;

/**
 * Component that adds rotate a character in direction.
 */
public class Look : MonoBehaviour
{
    /// <summary>
    /// Character rotate to this point.
    /// </summary>
    /// <param name="direction"> Center of rotation. </param>
    public void LookAt(Vector3 direction)
    {
        var objToLook = direction - transform.position;
        var angle = Mathf.Atan2(objToLook.y, objToLook.x) * Mathf.Rad2Deg - 90;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
}
