/*
 * Scatters 8 gold pieces at start, each created from the Game/Gold/Gold0 path at a random spot in
 * a 40 by 40 square around this object. Each piece gets a random turn about the vertical axis.
 */
using System;
using UnityEngine;

public class GoldField : MonoBehaviour
{
    [SerializeField] private bool _isPlayerGold = true;

    private float radius = 20.0f;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < 8; i++)
        {
            CreateGold();
        }
    }

    private void CreateGold()
    {
        Vector3 pos = transform.position;

        pos.x += UnityEngine.Random.Range(-radius, radius);
        pos.z += UnityEngine.Random.Range(-radius, radius);

        var go = GameFactory.CreateGameObject("Game/Gold/Gold0", pos);

        go.transform.Rotate(0, UnityEngine.Random.Range(0,360), 0);
    }
}
