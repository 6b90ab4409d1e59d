/*
 * Moves forward along local z at Speed units per second, and destroys itself once local z passes
 * 100.
 */
using UnityEngine;

public class InputExample_Ball : MonoBehaviour
{
    public float Speed = 1;

    private void Update()
    {
        transform.localPosition += Vector3.forward * Speed * Time.deltaTime;
        if (transform.localPosition.z > 100)
        {
            GameObject.Destroy(gameObject);
        }
    }
}
