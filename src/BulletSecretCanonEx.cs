/*
 * The secret weapon's extra shot at its top level (template FixedSecretCanon1), fired downward in
 * a fan: a BulletBase with its own template.
 */
using UnityEngine;

public class BulletSecretCanonEx : BulletBase {
}
