using UnityEngine;

namespace SolitaireGame
{
    /// <summary>
    /// Shows the background of the saved theme on the game screen.
    /// </summary>
    public class ChangeTheme : MonoBehaviour
    {
        public GameObject[] Bgs;
        public GameObject curBg;

        public void ChangeThemeBg()
        {
            for (int i = 0; i < Bgs.Length; i++)
            {
                Bgs[i].SetActive(i == AppMain.Instance.UserData.Theme);
            }
            curBg = Bgs[AppMain.Instance.UserData.Theme];
        }
    }
}
