using UnityEngine;
using UnityEngine.Purchasing;
using Firebase;
using Firebase.Analytics;

/// <summary>
/// Collects the child IAPButton components at Start; the array is not read anywhere in this class.
/// </summary>
public class MarkBtnLogEvent : MonoBehaviour
{
    private IAPButton[] IapBtnGroup;
    // Use this for initialization
    void Start()
    {
        IapBtnGroup = GetComponentsInChildren<IAPButton>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
