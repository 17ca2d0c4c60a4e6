using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    /// <summary>
    /// Keeps the line through the selected letters of the wheel. ButtonInfo sends it the letter
    /// position (1 for the first button) on down, enter, exit and up.
    /// </summary>
    public class LineRenderControler : MonoBehaviour
    {
        public EnumGameMode GameMode;
        public List<Button> Buttons = new List<Button>();

        private List<Vector3> _buttonPosList = new List<Vector3>();
        private List<int> _posIdxs = new List<int>();

        public void InitButtonPosList()
        {
            _buttonPosList.Clear();
            foreach (Button btn in Buttons)
            {
                _buttonPosList.Add(btn.transform.position);
            }
        }

        // 只保留第一个字母，去掉所有线段
        public void ClearPosIdxs()
        {
            if (_posIdxs.Count > 1)
                _posIdxs.RemoveRange(1, _posIdxs.Count - 1);
        }

        public void AnwerWrong()
        {
            _posIdxs.Clear();
        }

        void OnDownButton(int pos)
        {
            _posIdxs.Clear();
            _posIdxs.Add(pos);
        }

        /// <summary>
        /// Entering the letter before the last one steps back; a letter already on the line is
        /// not added twice.
        /// </summary>
        void OnEnterButton(int pos)
        {
            if (_posIdxs.Count >= 2 && _posIdxs[_posIdxs.Count - 2] == pos)
                _posIdxs.RemoveAt(_posIdxs.Count - 1);
            else if (!_posIdxs.Contains(pos))
                _posIdxs.Add(pos);
        }

        void OnExitButton(int pos)
        {
        }

        void OnUpButton(int pos)
        {
            _posIdxs.Clear();
        }
    }
}
