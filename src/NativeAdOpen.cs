using UnityEngine;

/// <summary>
/// The splash screen's ad place; it is hidden when loading ends.
/// </summary>
public class NativeAdOpen : MonoBehaviour
{
    public void EndLoading()
    {
        gameObject.SetActive(false);
    }
}
