/*
 * A launcher or beam shot (templates FixedCanon0 and FixedCanonLaser0): a BulletBase with its own
 * template.
 */
using UnityEngine;

public class BulletFixedCanon : BulletBase {
}
