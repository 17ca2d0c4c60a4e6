/*
 * A scroll-list row for one chapter. Set takes a chapter number, or null to blank the row. It
 * shows a passed mark or a progress count from the user data, and it hosts the shared level-list
 * dock while that chapter is selected. A click turns off scroll inertia, passes the chapter to
 * ShowChapter, and turns inertia back on half a second later.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

namespace SolitaireGame
{
	public class ChapterItem : MonoBehaviour, IDataItemRenderer
	{
		[SerializeField]
		Text chapterName;
		[SerializeField]
		Button chapterBtn;
		public ShowChatpers ShowChapter{get;set;}
		public RectTransform Transform{get{ return this.transform as RectTransform;}}
		public GameObject Pass;
		public Text Progress;
		[SerializeField]
		int _index;
		int _data;
		[SerializeField]
		int levelCounts = 5;

		public int Index{ 
			get{ return _index;}
			set{ _index = value;}
		}
		public object Data{get{return _data;}}
		public ScrollRect ParentScroll;
		public void Set(object data)
		{
			// A null item clears the row and takes the dock away if it was left under this row.
			if (data == null)
			{
				chapterName.text = string.Empty;
				Index = -1;
				if (ShowChapter.LevelListDock.parent == transform)
				{
					ShowChapter.HideLevelList();
				}
				return;
			}

			chapterName.text = string.Format("Chapter {0}", data);
			_data = (int)data;
			// Index is zero-based, so chapter 3 gets index 2.
			Index = (int)data-1;

			// Chapters before the user's current one show as passed. The current one shows levels
			// done, and later ones show 0 out of the count.
			if (AppMain.Instance.UserData.Chapter > (int)data)
			{
				Pass.SetActive(true);
				Progress.gameObject.SetActive(false);
			}
			else if (AppMain.Instance.UserData.Chapter == (int)data)
			{
				Pass.SetActive(false);
				Progress.gameObject.SetActive(true);
				// With Level 12, levelStart 10 and levelCounts 5, this shows "2/5".
				Progress.text = string.Format("{0}/{1}", AppMain.Instance.UserData.Level - AppMain.Instance.GetChapter[(int)data].levelStart, AppMain.Instance.GetChapter[(int)data].levelCounts);
			}
			else
			{
				Pass.SetActive(false);
				Progress.gameObject.SetActive(true);
				Progress.text = string.Format("0/{0}", AppMain.Instance.GetChapter[(int)data].levelCounts);
			}

			// The dock moves under the selected chapter's row. A row now showing another chapter
			// gives it up.
			if (ShowChapter.IsSelected(_data))
			{
				ShowChapter.LevelListDock.SetParent(transform);
			}
			else if (ShowChapter.LevelListDock.parent == transform)
			{
				ShowChapter.HideLevelList();
			}
		}

		public void Unload()
		{
		}

		void Start(){
			chapterBtn.onClick.AddListener (ChapterItemClicked);
		}

		public void ChapterItemClicked(){
			ParentScroll.inertia = false;
			ShowChapter.ChapterItemClicked (_data);
			StartCoroutine (EnableInertia());
		}

		IEnumerator EnableInertia(){
			yield return new WaitForSeconds (0.5f);
			Debug.Log (_data);
			if (_data == ConstField.MaxChapter)
				ParentScroll.content.anchoredPosition = new Vector2 (ParentScroll.content.anchoredPosition.x, -ParentScroll.content.rect.height+ParentScroll.content.rect.height); 
			ParentScroll.inertia = true;
		}
	}
}
