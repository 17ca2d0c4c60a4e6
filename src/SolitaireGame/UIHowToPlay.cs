/*
 * Shows a three-page how-to-play panel in which exactly one of Panel1, Panel2 or Panel3 is active
 * after any page button. The buttons are named by source and target page, so Btn12 and Btn32 both
 * lead to page two. Exit closes through OnClose, which plays the click sound through the
 * "MainMenu" AudioManager first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
   public class UIHowToPlay : UICtrlBase
    {
    	
    public Button Btn12;
    public Button Btn21;
    public Button Btn23;
    public Button Btn32;
    public Button Exit;
    public GameObject Panel1;
    public GameObject Panel2;
    public GameObject Panel3;
    public int currentLevel;
    public override void OnCreated()
    {
        Btn12.onClick.AddListener (OnPanel2Click);
        Btn32.onClick.AddListener (OnPanel2Click);
        Btn23.onClick.AddListener (OnPanel3Click);
        Btn21.onClick.AddListener (OnPanel1Click);
        Exit.onClick.AddListener (OnClose);
    }
        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
        }

    public void OnPanel1Click()
    {
        Panel1.SetActive (true);
        Panel2.SetActive (false);
        Panel3.SetActive (false);
    }
    public void OnPanel2Click()
    {
        Panel1.SetActive (false);
        Panel2.SetActive (true);
        Panel3.SetActive (false);
    }
    public void OnPanel3Click()
    {
        Panel1.SetActive (false);
        Panel2.SetActive (false);
        Panel3.SetActive (true);
    }
    public override string UIName
    {
        get
        {
            return "UIHowToPlay";
        }
    }
    public override int Depth
    {
        get
        {
            return (int)SortingOrder.Level4;
        }
    }
        protected override void OnClose()
        {
            GameObject.FindGameObjectWithTag ("MainMenu").GetComponent<AudioManager> ().OnceOnBtn ();
            base.OnClose();
        }
    }
}
