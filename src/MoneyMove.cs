using DG.Tweening;
using UnityEngine;

/// <summary>
/// Coins fly from the middle of the screen to the gold counter.
/// </summary>
public class MoneyMove : MonoBehaviour
{
    public static MoneyMove _instance;
    public GameObject Coin;
    public Transform Target;
    public int CoinCount = 5;

    void Awake()
    {
        _instance = this;
    }

    public void FlyCoins()
    {
        for (int i = 0; i < CoinCount; i++)
        {
            GameObject coin = Instantiate(Coin);
            coin.transform.SetParent(transform, false);
            coin.SetActive(true);
            coin.transform.DOMove(Target.position, 0.5f + 0.1f * i).onComplete = delegate
            {
                Destroy(coin);
            };
        }
    }
}
