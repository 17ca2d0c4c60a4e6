/*
 * Lays out three word columns inside this panel's height. It reads the row count and cell height
 * from the left column and spreads the leftover height evenly as spacing between rows. Each
 * column's bottom edge is then moved so the column spans only as many rows as it holds words.
 * SetPanelPos also copies the left column's cell size into the bottom column's grids and docks the
 * bottom column under the left one, while SetRightWordPanel resizes only the right column.
 */
using UnityEngine;
using SolitaireGame;
using UnityEngine.UI;



public class ControlMainPanel : MonoBehaviour
{
    public UIWordCol LeftCol;
    public UIWordCol RightCol;
    public UIWordCol BottomCol;

    private RectTransform parentRect;
    //子对象的高度
    private float cellHeight;
    //最大行数
    private int lineNum;
    //父对象的高度
    private float parenHeight;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
     
    }
    //改变底部Panel的大小位置,分别为左边的panel和底部的panel
    public void SetPanelPos()
    {
        // sizeDelta.y is taken as a magnitude, so a negative value still gives a positive height.
        parenHeight = Mathf.Abs(gameObject.GetComponent<RectTransform>().sizeDelta.y);
        float btmParenHeight = parenHeight;
        lineNum = LeftCol.Allline;
        // The left column's first child must carry a GridLayoutGroup; its cell height sets the row
        // pitch for all three columns.
        cellHeight = LeftCol.RectTran.GetChild(0).GetComponent<GridLayoutGroup>().cellSize.y;
        BottomCol.VLayoutGroup.childAlignment = TextAnchor.MiddleCenter;
        foreach (var item in BottomCol.RectTran.GetComponentsInChildren<GridLayoutGroup>())
        {
            item.cellSize = LeftCol.RectTran.GetChild(0).GetComponent<GridLayoutGroup>().cellSize;
        }
        SetUiWordColSize(LeftCol);
        SetUiWordColSize(RightCol);
        SetUiWordColSize(BottomCol);
        BottomCol.RectTran.offsetMin = new Vector2(0, 0);
        // A top offset equal to the left column's height puts the bottom column's top edge just
        // under the left column, with its bottom flush to the parent.
        BottomCol.RectTran.offsetMax = new Vector2(0, -LeftCol.RectTran.rect.height);
    }

    void SetUiWordColSize(UIWordCol wordCol)
    {
        // Example: parent 1000, cell 80, 10 lines gives spacing 20 and pitch 100, so a 4-word
        // column gets offsetMin.y = 600; a lineNum of zero makes spacing non-finite.
        float spacingY = (parenHeight - cellHeight * lineNum) / (lineNum);
        wordCol.RectTran.offsetMin = new Vector2(wordCol.RectTran.offsetMin.x, parenHeight - wordCol.WordCout * (cellHeight + spacingY));
    }

    public void SetRightWordPanel()
    {
        parenHeight = Mathf.Abs(gameObject.GetComponent<RectTransform>().sizeDelta.y);
        cellHeight = LeftCol.RectTran.GetChild(0).GetComponent<GridLayoutGroup>().cellSize.y;
        // Here the left column's word count, not its Allline, serves as the row count.
        float spacingY = (parenHeight - cellHeight * LeftCol.WordCout) / (LeftCol.WordCout);
        RightCol.RectTran.offsetMin = new Vector2(RightCol.RectTran.offsetMin.x, parenHeight - RightCol.WordCout * (cellHeight + spacingY));
    }
}
