/*
 * Tints the assigned material and rotates the terrain around z. The colour and angle are shared by
 * all instances through static fields and are drawn once, by NewValues, on the first Start.
 */
using UnityEngine;

public class TerrainVisuals : MonoBehaviour
{
    [SerializeField] private Material _material;
    
    private static Color _color;
    private static bool _initialSet = false;
    private static float _rotation = 0;
    

    // Use this for initialization
    void Start()
    {
        if (!_initialSet)
        {
            NewValues();
            _initialSet = true;
        }
        _material.color = _color;
        _material.SetColor("_TintColor", _color);
        transform.Rotate(0, 0, _rotation);        
    }

    // Update is called once per frames
    void Update()
    {

    }

    public static void NewValues()
    {
        _color = Utils.RandomColor(0.3f, 0.6f);
        // About 30% of draws become white, about 35% take a second RandomColor(0.7, 1), and the
        // rest keep the first colour.
        if (Random.value > 0.7f)
        {
            _color = Color.white;
        }
        else
        {
            if (Random.value > 0.5f)
            {
                _color = Utils.RandomColor(0.7f, 1);
            }
        }

        _rotation = Random.Range(0, 360);
    }
}
