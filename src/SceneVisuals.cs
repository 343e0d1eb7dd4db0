/*
 * Publishes the most recently started instance through the static Instance field.
 */
using UnityEngine;

public class SceneVisuals : MonoBehaviour
{
    public static SceneVisuals Instance;
    private void Start()
    {
        Instance = this;
    }
}
