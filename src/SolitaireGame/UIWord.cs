/*
 * One word row built from a pool of character cells: Set takes a new word and blanks as many cells
 * as it has letters, hiding the rest, and the reveal methods then fill cells from the word.
 * _successs becomes true once every letter is shown, either all at once through ShowAll or one by
 * one through TipOne. SetMaxWidthHeight sizes the grid so the cells and their gaps fit a given
 * width.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UIWord : MonoBehaviour
    {
        // ---------- PUBLIC FIELD ----------
        public GameObject CharPrefab;
        public GridLayoutGroup GridLayoutGroup;

        
        /// <summary>
        /// Filled once with MaxWordCharCount cells on the first Set and reused afterwards; Set
        /// expects words no longer than that.
        /// </summary>
        private List<UIChar> _charList = new List<UIChar>(ConstDefine.MaxWordCharCount);

        private string _word;
        private int _tipCount;
        private bool _successs;  // 是否获取到全部单词空白

        // ---------- PUBLIC PROPERTIES ---------- 
        public string Word
        {
            get { return _word; }
        }

        // 获得的所有的字母
        public bool Successs
        {
            get { return _successs; }
        }

        public int TipCount
        {
            get { return _tipCount; }
        }

        // ---------- PUBLIC METHOD ---------- 
        public void Set(string word)
        {
            _word = word;
            PrepareEmpty();
            // After PrepareEmpty every used cell is blank, so no tip is counted and the word is
            // not complete.
            _tipCount = 0;
            _successs = false;
        }

        public void ShowAll()
        {
            for (int i = 0; i < _word.Length; ++i)
            {
                _charList[i].Set(_word[i]);
            }
            _successs = true;
        }

        public void HideAll()
        {
            for (int i = 0; i < _word.Length; ++i)
            {
                _charList[i].SetEmpty();
            }

            _successs = false;
        }

        public void SetMaxWidthHeight(float width, int maxCharCount, float maxHeight)
        {
            // n cells plus n-1 gaps of ratio r each must fit width, so cell = width / (n +
            // r(n-1)); if r were 0.25, width 600 and 5 letters give 600/6 = 100. The cell is then
            // capped by WordMaxHeight and by maxHeight, so a short row shrinks its cells instead
            // of overflowing.
            float cellWidth = width / (maxCharCount + ConstDefine.CharSeperatorRatio * (maxCharCount - 1));  // 设置cell高度
            cellWidth = Mathf.Min(cellWidth, ConstDefine.WordMaxHeight); // 设置cell高度最大
            cellWidth = Mathf.Min(cellWidth, maxHeight); //设置cell高度最大为传入的
            float spaceX = cellWidth * ConstDefine.CharSeperatorRatio;    // cell间隔
            GridLayoutGroup.cellSize = Vector2.one * cellWidth;
            GridLayoutGroup.spacing = new Vector2(spaceX, 0);
        }

        // 提示一个
        public void TipOne()
        {
            // Letters are revealed left to right, and _tipCount is both the count and the next
            // index. Expects _tipCount below the word length; at the length, indexing the word
            // throws.
            int char_idx = _tipCount;
            _charList[char_idx].Set(_word[char_idx]);
            ++_tipCount;

            // 如果发现所有点亮，则标记成功
            if (_tipCount == _word.Length)
                _successs = true;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetStar()
        {
            for (int i = 0; i < _word.Length; ++i)
            {
                _charList[i].SetStar();
            }
        }

        /// <summary>
        /// Hides every cell, then shows only the first in its transparent look, whatever the word
        /// length; UIWordCol uses this for rows past its word count.
        /// </summary>
        public void SetTransparent()
        {
            for (int i = 0; i < _charList.Count; ++i)
            {
                _charList[i].Hide();
            }
            _charList[0].Show();
            _charList[0].SetTransparent();

        }



        // ---------- PRIVATE METHOD ----------  

        private void PrepareEmpty()
        {
            // Cells are created only on the first call; later calls show and blank the first
            // word-length cells and hide the rest, e.g. a 4-letter word shows cells 0 to 3.
            if (_charList.Count == 0)
            {
                for (int i = 0; i < ConstDefine.MaxWordCharCount; ++i)
                    _charList.Add(CreateUIChar());
            }

            for (int i = 0; i < _word.Length; ++i)
            {
                _charList[i].Show();
                _charList[i].SetEmpty();
            }

            for (int i = _word.Length; i < _charList.Count; ++i)
            {
                _charList[i].Hide();
            }
        }

        private UIChar CreateUIChar()
        {
            GameObject go = Instantiate(CharPrefab);
            CommonTools.SetParent(go.transform, transform);
            return go.GetComponent<UIChar>();
        }
    }
}
