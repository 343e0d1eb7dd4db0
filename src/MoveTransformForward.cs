using UnityEngine;

/// <summary>
/// Holds a direction vector set through SetSpeed.
/// </summary>
public class MoveTransformForward : MonoBehaviour
{
    [SerializeField]
    private Vector3 _direction;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetSpeed(Vector3 newDirection)
    {
        _direction = newDirection;
    }
}
