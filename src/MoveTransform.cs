using UnityEngine;

public class MoveTransform : MonoBehaviour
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
        // _direction is a velocity in units per second along local axes, since Translate defaults
        // to self space.
        transform.Translate(_direction * Time.deltaTime);
    }

    public void SetSpeed(Vector3 newDirection)
    {
        _direction = newDirection;
    }
}
