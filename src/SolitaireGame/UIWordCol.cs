/*
 * One column of word rows on the board: Set creates the pool of UIWord rows on first use, shows as
 * many as the column needs, sizes and shifts the column inside its parent, and gives every row the
 * same cell size. Rows and the column align centred for a single column and left otherwise. Right
 * columns also hide their unused rows and set them transparent. setEmpty destroys the rows so the
 * next Set builds them again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UIWordCol : MonoBehaviour
    {
        // ---------- PUBLIC FIELD ----------
        public RectTransform RectTran;
        public GameObject WordPrefab;
        public VerticalLayoutGroup VLayoutGroup;
        /// <summary>
        /// Rows live here from the first Set until setEmpty; WordList exposes the same list so
        /// callers can fill each row's word.
        /// </summary>
        private List<UIWord> _wordList = new List<UIWord>(ConstDefine.MaxColWordCount);
        public int Allline;
        public int WordCout;
        public List<UIWord> WordList
        {
            get { return _wordList; }
        }

        // ---------- PUBLIC METHOD ---------- 
        public void Set(int wordCount, int maxCharCount, float width, float height, bool isLeft, bool isSingle, int allLine)
        {  // 一个棋盘，需要承受width大小
            Allline = allLine;
            WordCout = wordCount;
            // Each new row gets an empty word so its cell pool exists before SetMaxWidthHeight or
            // SetTransparent uses it.
            if (_wordList.Count == 0)  // 创建5个单词
            {
                for (int i = 0; i < ConstDefine.MaxColWordCount; ++i)
                {
                    _wordList.Add(CreateUIWord());
                    _wordList[i].Set(string.Empty);
                }
            }
            

            // 设置布局
            float eachMaxHeight = (height - (allLine - 1) * ConstDefine.WordSeperatorHeight) / allLine;
            // 左侧列，X从上到下布局
            RectTransform tran_par = RectTran.parent.transform as RectTransform;
            var parRect = tran_par.rect;

            if (isLeft)
            {
                // A sizeDelta x of width minus the parent width narrows the column to width when
                // its anchors stretch across the parent; e.g. parent 1000 and width 450 give -550.
                float rightToFill = parRect.width - width;
                RectTran.sizeDelta = new Vector2(-rightToFill, 0);

                if (isSingle == true)
                {
                    RectTran.localPosition = new Vector2(0, 0);
                    
                }
                else
                {
                    // Moving left by half the leftover, -275 in that example, lines a centred
                    // column up with the parent's left edge; a single column stays centred.
                    RectTran.localPosition = new Vector2(-rightToFill / 2, 0);
                    
                }
                for (int i = 0; i < _wordList.Count; ++i)
                {
                    if (i < wordCount)
                    {
                        _wordList[i].Show();
                        // Only shown rows get an alignment here; hidden rows keep the one they
                        // had.
                        _wordList[i].GridLayoutGroup.childAlignment = isSingle ? TextAnchor.MiddleCenter : TextAnchor.MiddleLeft;
                    }
                    else
                    {
                        _wordList[i].Hide();
                    }
                }
            }
            else
            { // 右侧列，X从上到下布局
                float leftToFill = parRect.width - width;
                RectTran.sizeDelta = new Vector2(-leftToFill, 0);
                // The mirror of the left case: the column shifts right by half the leftover, +275
                // in that example.
                RectTran.localPosition = new Vector2(leftToFill / 2, 0);

                for (int i = 0; i < _wordList.Count; ++i)
                {
                    // Every row is shown and aligned first, so all rows share one alignment; rows
                    // past wordCount are then hidden and set transparent.
                    _wordList[i].Show();
                    _wordList[i].GridLayoutGroup.childAlignment = isSingle ? TextAnchor.MiddleCenter : TextAnchor.MiddleLeft;
                    if (i < wordCount)
                    {
                        _wordList[i].Show();
                    }
                    else
                    {
                        _wordList[i].Hide();
                        _wordList[i].SetTransparent();
                    }
                }
            }

            // Every row, shown or not, gets the same height cap: the height shared by allLine rows
            // after the gaps between them, e.g. height 600, 4 lines and a gap of 20 give (600 -
            // 3*20)/4 = 135.
            for (int i = 0; i < _wordList.Count; ++i)
            {
                _wordList[i].SetMaxWidthHeight(width, maxCharCount, eachMaxHeight);
            }

            // The column aligns its rows the same way the rows align their letters: centred for a
            // single column, left otherwise.
            if (isSingle)
            {
                VLayoutGroup.childAlignment = TextAnchor.MiddleCenter;
            }
            else
            {
                VLayoutGroup.childAlignment = TextAnchor.MiddleLeft;
            }


        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private UIWord CreateUIWord()
        {
            GameObject go = Instantiate(WordPrefab);
            CommonTools.SetParent(go.transform, transform);
            return go.GetComponent<UIWord>();
        }

        /// <summary>
        /// Destroying every row and clearing the list makes the next Set create a fresh pool; Unity
        /// removes the destroyed objects at the end of the frame.
        /// </summary>
        public void setEmpty()
        {
            for (int i = 0; i < _wordList.Count; i++)
            {
                Destroy(_wordList[i].gameObject);
               
            }
            _wordList.Clear();
           

        }
    }
}
