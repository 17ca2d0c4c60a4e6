using UnityEngine;

/// <summary>
/// The UI handler that AppMain adds beside FireBaseInit; nothing calls it.
/// </summary>
public class UIHandler : MonoBehaviour
{
}
