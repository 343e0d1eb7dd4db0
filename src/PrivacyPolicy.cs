/*
 * Reports whether the consent UI or the policy text is showing. Both use activeInHierarchy, so an
 * inactive parent hides them.
 */
using UnityEngine;

public class PrivacyPolicy : MonoBehaviour
{
    public static PrivacyPolicy Instance;

    [SerializeField] private GameObject _consentUI;
    [SerializeField] private GameObject _policyText;

    void Awake()
    {
        Instance = this;
    }

    public bool IsUIActive()
    {
        return _consentUI.activeInHierarchy;
    }

    public bool IsPolicyActive()
    {
        return _policyText.activeInHierarchy;
    }
}
