/*
 * Shows the chapter list with an expandable level list. Start copies chapters 1..N from AppMain's
 * chapter dictionary, gives the TableDataScroller callbacks to create and fill ChapterItem rows,
 * and selects the user's chapter. Clicking a chapter toggles the selection. RefreshLevelList then
 * fills pooled LevelItem rows under LevelListDock for that chapter, or parks the dock off screen.
 * After each click the scroller is rebuilt, and its position is restored a frame later with an
 * offset for the expanded list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Collections;


namespace SolitaireGame
{
    public class ShowChatpers : MonoBehaviour
    {
        public RectTransform Content;

        public TableDataScroller ChapterScroller;
        public GameObject ChapterItemPrefab;

        public GameObject LevelItemPrefab;
        
        public RectTransform LevelListDock;

        /// <summary>
        /// 0 means no chapter is selected, and chapter numbers start at 1.
        /// </summary>
        private int _currentSelectChapter;

        public List<ChapterItem> ChapterItemData = new List<ChapterItem>();
      
        private List<ChaperInfo> _allChapters = new List<ChaperInfo>();

        private List<LevelData> lists = new List<LevelData>();
        private List<LevelItem> _levelList = new List<LevelItem>();

        //Chapterscroller中章节item的高度
        private float _chapterHight = 240;

        //定位章值
        private float _curchapter = 2;

        //一章含几关
        private int _chapterLevel = 5;
        //Level scroller中Item的高度
        private float _LevelHeight = 100;

        //章节信息字典   整个游戏的所有章节数据
        private Dictionary<int, ChaperInfo> chapterDic = new Dictionary<int, ChaperInfo>();
            
       

        public class ChaperInfo
        {
            public int ChapterName;
            public int levelStart;
            public int levelCounts;
            public List<LevelData> levelData = new List<LevelData>(8);
        }

        void Start()
        {
            chapterDic = AppMain.Instance.GetChapter;

            // Needs keys 1..Count with no gap, since a missing key throws KeyNotFoundException.
            for (int i = 1; i <= chapterDic.Count; i++)
            {
                _allChapters.Add(chapterDic[i]);
            }
                    
            ChapterScroller.SetCallback(OnChapterItemRefresh, CreateChapterItem);
            ChapterScroller.SetItemCount(_allChapters.Count);

            // _currentSelectChapter starts at 0, so this selects the user's chapter instead of
            // collapsing it.
            ChapterItemClicked(AppMain.Instance.UserData.Chapter);
        }

        public void MoveToCurrentChapter()
        {
            StartCoroutine(CloseIntiner());
        }

        IEnumerator CloseIntiner()
        {
            gameObject.GetComponent<ScrollRect>().inertia = false;
            // Shifts the content by one chapter height per earlier chapter, so chapter 3 adds 480.
            // Inertia is off for 0.5 s so the jump carries no momentum.
            Content.anchoredPosition = new Vector2(Content.anchoredPosition.x, Content.anchoredPosition.y + _chapterHight * (AppMain.Instance.UserData.Chapter - 1));
            yield return new WaitForSeconds(0.5f);
            gameObject.GetComponent<ScrollRect>().inertia = true;
        }

        public void ChapterItemClicked(int curCh)
        {
            // Compared against the previous selection, before it changes below.
            bool movedown = curCh > _currentSelectChapter;         

            // Clicking the already selected chapter collapses it.
            if (curCh == _currentSelectChapter) {
                _currentSelectChapter = 0;
            } else {
                _currentSelectChapter = curCh;
            }

            RefreshLevelList();            
            
            // Captured before SetEmpty and SetItemCount rebuild the rows, then reapplied a frame
            // later in SetPos.
            Vector2 curpos = ChapterScroller.ScrollRect.content.anchoredPosition;
            ChapterScroller.SetEmpty ();
            ChapterScroller.SetItemCount (_allChapters.Count);        
                                                                       
            StartCoroutine(SetPos(curpos, movedown, curCh));
        }

        /// <summary>
        /// Waits one frame for the rebuild. Moving to a later chapter offsets y by -100*(5+1) =
        /// -600.
        /// </summary>
        IEnumerator SetPos(Vector3 pos, bool isdown, int curCh)
        {
            yield return null;            
            Vector3 add = Vector3.zero;
            if(isdown) {
                add = new Vector3(0, -_LevelHeight * (_chapterLevel + 1), 0);
            }

            
            ChapterScroller.ScrollRect.content.anchoredPosition = pos + add;
            
           
            // For the last chapter, the content is pinned to its bottom: content height minus
            // viewport height.
            if (curCh == ConstField.MaxChapter) {
                ChapterScroller.ScrollRect.content.anchoredPosition = new Vector2(ChapterScroller.ScrollRect.content.anchoredPosition.x,
                    ChapterScroller.ScrollRect.content.rect.height - ChapterScroller.ScrollRect.viewport.rect.height);
            }
        }

        public bool IsSelected(int chapter)
        {
         return chapter == _currentSelectChapter;
        }

        public void OnChapterItemRefresh (IDataItemRenderer item, int idx)
        {
        // An out-of-range index is logged and the item is left as it was.
        if(idx >= _allChapters.Count)
        {
            UnityEngine.Debug.LogError(" Error: Inx > count");
            return;
        }
         
            item.Set (_allChapters[idx].ChapterName);
           
        }

        IDataItemRenderer CreateChapterItem (RectTransform parent)
        {
            GameObject obj = GameObject.Instantiate(ChapterItemPrefab);
            ChapterItem item = obj.GetComponent<ChapterItem>();
            // SetParent keeps world position, so scale and z are reset afterwards.
            obj.transform.SetParent(parent);
            item.transform.localScale = new Vector3(1, 1, 1);
            Vector3 pos = item.transform.localPosition;
            pos.z = 0;
            item.transform.localPosition = pos;
            // Each row gets this list and the enclosing ScrollRect.
            item.ShowChapter = this;
            item.ParentScroll = gameObject.GetComponent<ScrollRect>();         
            return item;
        }

        LevelItem CreateLevelItem(RectTransform parent)
        {
          GameObject obj = GameObject.Instantiate(LevelItemPrefab);
          LevelItem item = obj.GetComponent<LevelItem>();
          obj.transform.SetParent(parent);
          item.transform.localScale = new Vector3(1, 1, 1);
          Vector3 pos = item.transform.localPosition;
          pos.z = 0;
          item.transform.localPosition = pos;

          return item;
        }

        public void HideLevelList()
        {
            LevelListDock.SetParent(transform);
            // The dock is parked far off screen at x 111111 instead of being deactivated.
            LevelListDock.anchoredPosition = new Vector2(111111, 0);
        }

        public void RefreshLevelList ()
        {
            // Any selection outside 1..Count, including 0 after a collapse, hides the list.
            if (_currentSelectChapter < 1 || _currentSelectChapter > _allChapters.Count) {
                HideLevelList ();
                return;
            }

            ChaperInfo chaper = _allChapters [_currentSelectChapter - 1];
            // The pool only grows, and rows are created just for levels beyond its current size.
            for (int i = _levelList.Count; i < chaper.levelData.Count; ++i) {
                LevelItem item = CreateLevelItem (LevelListDock);
                _levelList.Add (item);
            }
            // For example, with 8 pooled rows and a 5-level chapter, rows 0-4 get level numbers
            // and rows 5-7 are hidden below.
            for (int i = 0; i < chaper.levelData.Count; ++i) {
                _levelList[i].Set(chaper.levelData [i].Level);
            }
            for (int i = chaper.levelData.Count; i < _levelList.Count; ++i) {
                _levelList [i].gameObject.SetActive (false);
            }
        }
    }
}
