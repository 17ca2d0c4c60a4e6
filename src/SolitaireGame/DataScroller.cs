/*
 * Declares the contract for list items and a scroller that builds a pool of them and reuses it.
 * SetCallback must come first, since SetItemCount calls the create and refresh callbacks it
 * stores. Items are never destroyed, only hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    /// <summary>
    /// An item of a data scroller.
    /// </summary>
    public interface IDataItemRenderer
    {
        RectTransform Transform { get; }
        int Index { get; set; }
        object Data { get; }
        void Set(object data);
        void Unload();
    }

    /// <summary>
    /// A list in a ScrollRect: items are made through the create callback and filled through the
    /// refresh callback.
    /// </summary>
    public class TableDataScroller : MonoBehaviour
    {
        public ScrollRect ScrollRect;
        private Action<IDataItemRenderer, int> _refresh;
        private Func<RectTransform, IDataItemRenderer> _create;
        private List<IDataItemRenderer> _items = new List<IDataItemRenderer>();

        public void SetCallback(Action<IDataItemRenderer, int> refresh, Func<RectTransform, IDataItemRenderer> create)
        {
            _refresh = refresh;
            _create = create;
        }

        public void SetItemCount(int count)
        {
            // Only missing items are created: with a pool of 5 and count 8, three are added; with
            // count 3, none are.
            for (int i = _items.Count; i < count; i++)
            {
                _items.Add(_create(ScrollRect.content));
            }
            // Items past count are hidden and not refreshed; with a pool of 8 and count 3, items
            // 0–2 are shown.
            for (int i = 0; i < _items.Count; i++)
            {
                _items[i].Transform.gameObject.SetActive(i < count);
                if (i < count)
                    _refresh(_items[i], i);
            }
        }

        /// <summary>
        /// Clears each item's data with Set(null) and hides it; the pool is kept for the next
        /// SetItemCount.
        /// </summary>
        public void SetEmpty()
        {
            foreach (IDataItemRenderer item in _items)
            {
                item.Set(null);
                item.Transform.gameObject.SetActive(false);
            }
        }
    }

    public class GridDataScroller : MonoBehaviour
    {
    }
}
