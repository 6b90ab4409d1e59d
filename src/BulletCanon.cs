/*
 * A canon shell: a BulletBase with its own template (Canon0 and Canon1 for the ship, and
 * EnemyBall0_Canon and EnemyBall0_CanonR for the bosses' shots).
 */
using UnityEngine;

public class BulletCanon : BulletBase {
}
