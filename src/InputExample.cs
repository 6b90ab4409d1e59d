/*
 * Spawns a prefab at every new touch. It subscribes to TouchScript's TouchesBegan while enabled
 * and unsubscribes when disabled, so that a disabled object never receives touches.
 */
using UnityEngine;
using TouchScript;

public class InputExample : MonoBehaviour
{
    public GameObject Prefab;

    private void OnEnable()
    {
        // Skips subscribing when no TouchManager instance exists.
        if (TouchScript.TouchManager.Instance != null)
        {
            TouchScript.TouchManager.Instance.TouchesBegan += touchBeganHandler;
        }
    }

    private void OnDisable()
    {
        if (TouchScript.TouchManager.Instance != null)
        {
            TouchScript.TouchManager.Instance.TouchesBegan -= touchBeganHandler;
        }
    }

    private void spawnPrefabAt(Vector2 position)
    {
        var ball = Instantiate(Prefab);
        // A depth of 10 places the spawn 10 units in front of the main camera, at the touch's
        // screen point.
        ball.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, 10));
    }

    private void touchBeganHandler(object sender, TouchEventArgs e)
    {
        foreach (var touch in e.Touches)
        {
            spawnPrefabAt(touch.Position);
        }
    }
}
