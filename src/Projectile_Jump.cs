/*
 * Each tap costs one health through the inherited Die, then adds 1 to speed and re-aims at a
 * random point near the origin.
 */
using UnityEngine;

public class Projectile_Jump : Projectile_Parent
{
    private Vector3 target;

    private void OnMouseDown()
    {
        Die();
        Bounce();
    }

    private void Bounce()
    {
        speed = speed + 1;
        //Set the random target positions, clamped
        target = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));

        Vector3 vectorToTarget = target - this.transform.position;
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
        // Slerp clamps t to 1, so once speed is 1 or more the rotation snaps fully.
        this.transform.rotation = Quaternion.Slerp(transform.rotation, q, speed);
    }

}
