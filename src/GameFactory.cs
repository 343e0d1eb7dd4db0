using UnityEngine;

public static class GameFactory
{
    /// <summary>
    /// Instantiates the prefab that Resources holds under the path, at the position.
    /// </summary>
    public static GameObject CreateGameObject(string path, Vector3 position)
    {
        var go = Object.Instantiate(Resources.Load<GameObject>(path));
        go.transform.position = position;
        return go;
    }
}
