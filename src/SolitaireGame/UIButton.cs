/*
 * Shows a letter tile as a sprite loaded from Resources, from a folder chosen by the current
 * theme. Set stores the character and loads its sprite. While the tile is enabled it is subscribed
 * to the theme-change event, so the sprite reloads for the new theme.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UIButton : MonoBehaviour
    {
        public int CharIndex;
        public Image CharImage;
        private char _char;
        private static Sprite[] _charSpriteAry = new Sprite[26]; 

        void Start()
        {
            // Start reloads the sprite for the current theme; before Set is called, _char is '\0'.
            OnThemeChange();
        }

        private void OnEnable()
        {
            SolitaireUserData.onThemeChange += this.OnThemeChange;
        }

        public void Set(char ch)
        {
            _char = ch;
            CharImage.gameObject.SetActive(true);
            CharImage.sprite = GetSprite(ch);
        }

        public static  Sprite GetSprite(char ch)
        {

            // For example, theme 2 and 'A' give "Sprites/Letter2/A"; Resources.Load returns null
            // when no sprite is at that path.
            string path = string.Format("Sprites/Letter" + AppMain.Instance.UserData.Theme + "/{0}",ch);
            return Resources.Load<Sprite>(path);
        }

        private void OnDisable()
        {
           SolitaireUserData.onThemeChange -= this.OnThemeChange;
        }

        public void SetRect(float rate)
        {
            Vector2 v = this.gameObject.GetComponent<RectTransform>().sizeDelta;
            // Each call divides the current size again, so the effect compounds: a rate of 2 turns
            // 100x80 into 50x40, and a second call gives 25x20.
            this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(v.x / rate, v.y / rate);
        }

        public void OnThemeChange()
        {
            CharImage.sprite = GetSprite(_char);
        }

    }
}
