using UnityEngine;

namespace SolitaireGame
{
    /// <summary>
    /// The banner ad's place on the game screen.
    /// </summary>
    public class CloseAdBannerPanel : MonoBehaviour
    {
        public GameObject AdPanel;

        public void CloseAdPanel()
        {
            AdPanel.SetActive(false);
        }

        public void OpenAdPanel()
        {
            AdPanel.SetActive(true);
        }
    }
}
