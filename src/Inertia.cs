/*
 * Pans the camera root along x from mouse drags and lets it glide after release. Every move is
 * clamped between the castle's CameraMinX and _cameraMaxX, and the two checks report nearness to
 * either end.
 */
using UnityEngine;

/// <summary>
/// Swipes move refObject along x against the finger; after release it glides on and slows down.
/// It stays between the player castle's CameraMinX and _cameraMaxX.
/// </summary>
public class Inertia : MonoBehaviour
{
    public static Inertia Instance;

    public Transform refObject;

    [SerializeField] private float _cameraMaxX = 100.0f;
    [SerializeField] private float _nearCastleDistance = 5.0f;
    [SerializeField] private float _unitsPerPixel = 0.1f;
    [SerializeField] private float _damping = 3.0f;

    private float _velocity;
    private float _lastMouseX;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _lastMouseX = Input.mousePosition.x;
            _velocity = 0;
        }

        if (Input.GetMouseButton(0))
        {
            // Dragging right by 20 pixels at 0.1 units per pixel gives dx of -2, so the root moves
            // left.
            var dx = (_lastMouseX - Input.mousePosition.x) * _unitsPerPixel;
            _lastMouseX = Input.mousePosition.x;
            // The last drag step sets the glide speed. For example, -2 units in one thirtieth of a
            // second gives -60 units per second at release.
            _velocity = dx / Time.deltaTime;
            MoveBy(dx);
        }
        else
        {
            // At a damping of 3 and 30 frames per second, each frame keeps 90% of the speed.
            _velocity = Mathf.Lerp(_velocity, 0, _damping * Time.deltaTime);
            MoveBy(_velocity * Time.deltaTime);
        }
    }

    private void MoveBy(float dx)
    {
        var pos = refObject.position;
        pos.x = Mathf.Clamp(pos.x + dx, PlayerCastleVisuals.Instance.CameraMinX.position.x, _cameraMaxX);
        refObject.position = pos;
    }

    public bool CameraNearPlayerCastle()
    {
        // Near means closer than _nearCastleDistance, which defaults to 5 units.
        return refObject.position.x - PlayerCastleVisuals.Instance.CameraMinX.position.x < _nearCastleDistance;
    }

    public bool CameraNearEnemyCastle()
    {
        return _cameraMaxX - refObject.position.x < _nearCastleDistance;
    }
}
