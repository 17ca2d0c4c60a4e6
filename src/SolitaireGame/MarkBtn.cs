/*
 * Adds a click handler to this object's Button. The handler maps the sibling IAPButton's product
 * id to an analytics label, logs a Firebase "Purchaser" event with that label, and sets
 * AppMain.Instance.IsLookAdorFB.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Firebase;
using Firebase.Analytics;

namespace SolitaireGame
{
    public class MarkBtn : MonoBehaviour
    {
        void Start()
        {
            this.gameObject.GetComponent<Button>().onClick.AddListener(() => 
            {
                // Default label, kept when the product id matches no case, so an unknown product
                // is still logged.
                string markName="Productid";
                string itemName= this.GetComponent<IAPButton>().productId;
                switch (itemName)
                {
                    case "wordcracker_noads1.99":
                        markName = "RemoveAd";
                        break;
                    case "wordcrack_240coins.":
                        markName = "240Coins";
                        break;
                    case "wordcrack_720coins.":
                        markName = "720Coins";
                        break;
                    case "wordcrack_1340coins.":
                        markName = "1340Coins";
                        break;
                    case "wordcrack_2940coins.":
                        markName = "2940Coins";
                        break;
                    case "wordcracker_6240coins.":
                        markName = "6240Coins";
                        break;
                    case "wordcracker_10000coins.":
                        markName = "100000Coins";
                        break;
                    // The consumable ids reuse the coin-pack labels above, so this parameter
                    // cannot tell a consumable from the coin pack that shares its label.
                    case "wordcrack_2.99consumable":
                        markName = "720Coins";
                        break;
                    case "wordcrack_4.99consumable":
                        markName = "1340Coins";
                        break;
                    case "wordcrack_9.99consumable":
                        markName = "2940Coins";
                        break;
                    case "wordcrack_19.99consumable":
                        markName = "6240Coins";
                        break;
                    case "wordcrack_29.99consumable":
                        markName = "100000Coins";
                        break;
                    case "wordcracker_holidaypack1.99":
                        markName = "1060Coins";
                        break;
                }
                // Logged on every click, before any purchase result is known.
                FirebaseAnalytics.LogEvent("Purchaser", "ProductName", markName);

                AppMain.Instance.IsLookAdorFB = true;
                Debug.Log("markBTN"+ markName);

            });
        }
    }
}
