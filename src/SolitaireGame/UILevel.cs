/*
 * One level button: SetLevel stores the number and shows it as "Level:n", and clicking the button
 * starts that level.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
public class UILevel : MonoBehaviour {
    public int Level;
    public Text LevelText;
    public Button LevelSelectBtn;
    void Awake()
    {
        LevelSelectBtn.onClick.AddListener(LevelSelect);
      
    }
    public void SetLevel(int level)
    {
        Level = level;
        LevelText.text = string.Format("Level:{0}",level);
    }
    public void LevelSelect()
    {
        // The existing QuickGame is destroyed before being opened again with Level as its
        // parameter, and then the chapter and settings UIs are closed.
        UIManager.Instance.DestoryUI("QuickGame");
        UIManager.Instance.OpenUI("QuickGame",Level);
        UIManager.Instance.CloseUI("UICtrlChapter");
        UIManager.Instance.CloseUI("UISetting");
    }
}
}
