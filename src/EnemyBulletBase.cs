/*
 * A boss's bullet (templates EnemyBeam0 to EnemyDiamond1, tag EnemyBullet): a BulletBase whose
 * damage to the ship comes from its template's DamageAttribute.
 */
using UnityEngine;

public class EnemyBulletBase : BulletBase {
}
