using Firebase;
using UnityEngine;

/// <summary>
/// Checks Firebase's dependencies and starts analytics when they are available.
/// </summary>
public class FireBaseInit : MonoBehaviour
{
    void Start()
    {
        DependencyStatus status = FirebaseApp.CheckAndFixDependenciesAsync().Result;
        if (status == DependencyStatus.Available)
            Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        else
            Debug.LogError("Could not resolve all Firebase dependencies: " + status);
    }
}
