/*
 * The secret weapon's forward shot (template FixedSecretCanon0): a BulletBase with its own
 * template.
 */
using UnityEngine;

public class BulletSecretCanon : BulletBase {
}
