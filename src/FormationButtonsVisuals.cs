/*
 * Moves the selection marker onto the pressed formation button. Instance holds the most recently
 * awakened one.
 */
using UnityEngine;

public class FormationButtonsVisuals : MonoBehaviour
{
    public static FormationButtonsVisuals Instance;

    [SerializeField] private Transform _selection;

    void Awake()
    {
        Instance = this;
    }

    public void OnPressButton(Transform button)
    {
        _selection.position = button.position;
    }
}
