/*
 * Displays one letter tile whose background and letter sprites are loaded from Resources by the
 * current theme, with states for a letter, empty, star, or fully transparent. Tiles subscribe to
 * theme changes while enabled and reload both sprites when notified.
 */
using SolitaireGame;
using UnityEngine;
using UnityEngine.UI;

public class UIChar : MonoBehaviour
{
    public Image BgImage;
    public Image CharImage;
    public Image StarImage;
    public GameObject fireworks;
    public char _char;

    /// <summary>
    /// Applies the theme once at startup, since the subscription only catches later changes.
    /// </summary>
    void Start()
    {
        OnThemeChange();
    }

    void OnEnable()
    {
        SolitaireUserData.onThemeChange += OnThemeChange;
    }

    public void Set(char ch)
    {
        // Kept so OnThemeChange can reload this letter's sprite for a new theme.
        _char = ch;
        BgImage.enabled = true;
        StarImage.gameObject.SetActive(false);
        CharImage.gameObject.SetActive(true);
        CharImage.sprite = GetSprite(ch);
    }

    public void SetEmpty()
    {
        BgImage.enabled = true;
        StarImage.gameObject.SetActive(false);
        CharImage.gameObject.SetActive(false);
    }

    public void SetStar()
    {
        BgImage.enabled = true;
        StarImage.gameObject.SetActive(true);
        CharImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike SetEmpty, this also hides the background image.
    /// </summary>
    public void SetTransparent()
    {
        BgImage.enabled = false;
        StarImage.gameObject.SetActive(false);
        CharImage.gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    static Sprite[] _charSpriteAry = new Sprite[26];
    public static Sprite GetSprite(char ch)
    {        
        // For example, a theme that prints as 2 and 'b' give "Sprites/Letter2/b".
        string spritePath = string.Format("Sprites/Letter" + AppMain.Instance.UserData.Theme.ToString() + "/{0}", ch);
        return Resources.Load<Sprite>(spritePath);
    }

    private void OnDisable()
    {
        // Pairs with the subscription in OnEnable, so disabled tiles get no theme callbacks.
        SolitaireUserData.onThemeChange -= OnThemeChange;
    }

    public void OnThemeChange()
    {
        string bgSpritePath = string.Format("Sprites/Theme{0}/img_word_bg", AppMain.Instance.UserData.Theme);
        var spriteBg = Resources.Load<Sprite>(bgSpritePath);
        BgImage.sprite = spriteBg;
        CharImage.sprite = GetSprite(_char);
    }
}
