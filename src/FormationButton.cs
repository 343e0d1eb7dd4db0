/*
 * Forwards a mouse click on this object's collider to FormationButtonsVisuals. The click is
 * ignored if a UI element is under the pointer or the privacy or notification windows are showing.
 * Init stores the button's grid x and y indices.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FormationButton : MonoBehaviour
{
    private int _xIndex;
    private int _yIndex;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Init(int xIndex, int yIndex)
    {
        _xIndex = xIndex;
        _yIndex = yIndex;
    }

    private void OnMouseDown()
    {
        if (PrivacyPolicy.Instance.IsUIActive())
        {
            return;
        }

        if (EventSystem.current.IsPointerOverGameObject() || PrivacyPolicy.Instance.IsPolicyActive() || NotificationWindow.Instance.IsUIActive)
        {
            return;
        }

        FormationButtonsVisuals.Instance.OnPressButton(transform);
    }
}
