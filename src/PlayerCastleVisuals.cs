using UnityEngine;

public class PlayerCastleVisuals : MonoBehaviour
{
   
    /// <summary>
    /// Instance is set in Start. The transforms are scene anchors assigned in the inspector.
    /// </summary>
    public static PlayerCastleVisuals Instance;

    public Transform DefensePosPlayer;

    public Transform GatePosPlayer;

    public Transform CameraMinX;

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
