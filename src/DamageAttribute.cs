/*
 * Holds a per-object damage amount, which is 10 unless the inspector sets another value.
 */
using UnityEngine;

public class DamageAttribute : MonoBehaviour {
	public float damage=10;
}
