/*
 * A chapter button that implements the scroller's item-renderer interface. SetChacter stores a
 * chapter number and writes it into the label. Set, Unload and the click handler have empty
 * bodies, and Data returns null, so the label and the stored number are all that change.
 */
using SolitaireGame;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UIChapterBtn : MonoBehaviour, IDataItemRenderer {
      
        public Text ChapterText;
        public Button ChapterSelectBtn;
        public GameObject ChapterData;
        public GameObject Pass;
        public int Chapter;
        private int _index;

       
        public RectTransform Transform
        {
            get
            {
                // GetComponent runs on every access; the result is not cached.
                return this.GetComponent<RectTransform>();
            }
        }

        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                // Index is stored for the caller and is not read anywhere else in this class.
                _index = value;
            }
        }

        public object Data
        {
            get
            {
                return null;
            }
        }


        void Awake()
        {
            // Awake runs once per instance, so the click listener is added once.
            ChapterSelectBtn.onClick.AddListener(ChapterSelect);
        }

        public void SetChacter(int chacter)
        {
            Chapter = chacter;
            // For example, 3 gives "Chapter:  3", with two spaces after the colon.
            ChapterText.text = string.Format("Chapter:  {0}", chacter);
        }

        public void ChapterSelect()
        {
           
        }
       

        public void Set(object data)
        {
        }

        public void Unload()
        {
        }

    }
}
