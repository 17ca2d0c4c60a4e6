using Firebase.Analytics;
using UnityEngine;

/// <summary>
/// Reports the opening of the app to analytics.
/// </summary>
public class UIHandler : MonoBehaviour
{
    void Start()
    {
        FirebaseAnalytics.LogEvent("app_open");
    }
}
