/*
 * Base class for dialogs. The public Open and Close call the virtual OnOpen and OnClose, which
 * activate or deactivate the object and keep UIManager's UIStack of names in step. Subclasses
 * override UIName and Depth, set up listeners in OnCreated and call base from their OnOpen and
 * OnClose overrides.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UICtrlBase : MonoBehaviour
    { 
        public virtual string UIName
        {
            get { return string.Empty; }
        }

        public virtual int Depth
        {
            get { return 0; }
        }

        public void Open(object param = null)
        {
            this.OnOpen(param);
        }

        public void Close()
        {
            this.OnClose();
        }

        public virtual void OnCreated()
        {
            
        }

        protected virtual void OnOpen(object param)
        {
            this.gameObject.SetActive(true);
            // "GameInterval" is never pushed here, yet every close removes one entry of it.
            if (UIName != "GameInterval")
                UIManager.Instance.UIStack.Add(this.UIName);

        }

        protected virtual void OnClose()
        {

            bool bRet = true;
            while(bRet)
            {
                // Each open pushes the name again, so removal loops until no copy remains.
                bRet = UIManager.Instance.UIStack.Remove(UIName);
            }
            UIManager.Instance.UIStack.Remove("GameInterval");
            this.gameObject.SetActive(false);

        }
    }

}
