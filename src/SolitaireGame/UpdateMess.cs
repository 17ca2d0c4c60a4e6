using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    /// <summary>
    /// A news row: its button opens the screen it tells of and marks the news read.
    /// </summary>
    public class UpdateMess : MonoBehaviour
    {
        public Text MessText;
        public Button OpenBtn;
        private string _screen;

        void Awake()
        {
            OpenBtn.onClick.AddListener(OnOpen);
        }

        public void Set(string text, string screen)
        {
            MessText.text = text;
            _screen = screen;
        }

        void OnOpen()
        {
            if (!AppMain.Instance.UserData.ReadMessList.Contains(_screen))
                AppMain.Instance.UserData.ReadMessList.Add(_screen);
            UIManager.Instance.CloseUI("MessList");
            UIManager.Instance.OpenUI(_screen);
            Destroy(gameObject);
        }
    }
}
