/*
 * Moves and scales the fill transform between its empty and full poses, and Start shows it empty.
 */
using UnityEngine;

public class ResourceBucketVisuals : MonoBehaviour
{
    [SerializeField] private Transform _fill;

    [SerializeField] private Vector3 _scaleEmpty;
    [SerializeField] private Vector3 _scaleFull;
    
    [SerializeField] private Vector3 _posEmpty;
    [SerializeField] private Vector3 _posFull;

    // Use this for initialization
    void Start()
    {
        SetFillPercent(0);
    }

    /// <summary>
    /// Vector3.Lerp clamps to 0–1, so percent is a fraction: 0.5 lands midway, while 50 reads as
    /// full.
    /// </summary>
    public void SetFillPercent(float percent)
    {
        _fill.localPosition = Vector3.Lerp(_posEmpty, _posFull, percent);
        _fill.localScale = Vector3.Lerp(_scaleEmpty, _scaleFull, percent);
    }
}
