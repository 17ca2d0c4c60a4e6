/*
 * Holds fixed groups of three to seven cell slots, one array per group size, assigned in the
 * editor; its Update does nothing.
 */
using UnityEngine;

namespace SolitaireGame
{
    public class UISpellPanel : MonoBehaviour
    {
        //组格子池 —— 常驻内存的全局格子组池 
        public RectTransform[] Char3 = new RectTransform[3];
        public RectTransform[] Char4 = new RectTransform[4];
        public RectTransform[] Char5 = new RectTransform[5];
        public RectTransform[] Char6 = new RectTransform[6];
        public RectTransform[] Char7 = new RectTransform[7];

        // ---------- UNITY METHOD ---------- 
        void Update()
        {
            
        }
    }
}
