/*
 * Models a gold pile that registers in GameModel.GoldResources on start and gets a random amount
 * from 0.3 to 1.3. CollectResource drains the amount and shrinks the container to match. Once the
 * amount drops below zero the pile unregisters and destroys itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoldResource : MonoBehaviour
{
    [SerializeField]
    private Transform _container;
    [SerializeField]
    private float _maxScale = 1.0f;
    [SerializeField]
    private float _minScale = 0.3f;
    [SerializeField]
    private float _resourceRemaining = 1.0f;
    // Start is called before the first frame update
    void Start()
    {
        GameModel.GoldResources.Add(this);
        _resourceRemaining = 0.3f + UnityEngine.Random.value;
        UpdateScale();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CollectResource()
    {
        // Called each frame, this drains 0.01 per second, so a pile of 1.0 lasts about 100 seconds
        // of collecting.
        _resourceRemaining -= Time.deltaTime * 0.01f;
        UpdateScale();
        if (_resourceRemaining < 0)
        {
            DestroyGold();
        }
    }

    public void DestroyGold()
    {
        GameModel.GoldResources.Remove(this);
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }

    private void UpdateScale()
    {
        if (_container != null)
        {
            // Lerp clamps the amount to 0..1, so piles above 1.0 show at max scale until drained
            // below it.
            var scale = Mathf.Lerp(_minScale, _maxScale, _resourceRemaining);
            _container.localScale = new Vector3(scale, scale, scale);
        }
    }
}
