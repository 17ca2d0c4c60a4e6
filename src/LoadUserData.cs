using SolitaireGame;
using UnityEngine;

/// <summary>
/// Loads the saved profile, or makes a new one on a first start, then sets Ready. Its object is
/// kept through the load of Main, where AppMain takes the profile.
/// </summary>
public class LoadUserData : MonoBehaviour
{
    public static LoadUserData Instance;
    public bool Ready;
    public SolitaireUserData _userData;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        _userData = Singleton<SaveDataManager>.Instance.LoadData<SolitaireUserData>(FileType.UserInfo);
        if (_userData == null)
        {
            _userData = new SolitaireUserData();
            _userData.Money = 200;
        }
        Ready = true;
    }
}
