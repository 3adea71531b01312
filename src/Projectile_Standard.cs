/*
 * Adds nothing and behaves exactly like the shared projectile base.
 */
using UnityEngine;

public class Projectile_Standard : Projectile_Parent
{
}
