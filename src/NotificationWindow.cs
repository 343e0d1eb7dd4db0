/*
 * Shows a modal message window: ShowNotification opens it with the given text and OnButtonOk hides
 * it. IsUIActive lets input handlers such as formation buttons ignore clicks while it shows. Start
 * publishes Instance and hides the window.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NotificationWindow : MonoBehaviour
{
    public static NotificationWindow Instance;
    [SerializeField] 
    private TextMeshProUGUI _notificationText;
    [SerializeField] 
    private GameObject _window;

    // Start is called before the first frame update
    public void Start()
    {
        Instance = this;

        _window.SetActive(false);
    }

    public void ShowNotification(string text)
    {
        _window.SetActive(true);
        _notificationText.text = text;
    }

    public bool IsUIActive
    {
        get { return _window.activeInHierarchy; }
    }

    public void OnButtonOk()
    {
        _window.SetActive(false);
    }

}
