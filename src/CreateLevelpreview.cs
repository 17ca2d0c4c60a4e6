/*
 * Reads a list of level numbers from the SelectLevel text resource at start. Pressing A steps
 * through them about one frame apart: each becomes the saved and current level, the GameInterval
 * UI opens and the QuickGame controller's Save runs. FinshScreenShot is a public flag, set from
 * outside, that the loop checks after each level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SolitaireGame;
using UnityEngine;

public class CreateLevelpreview : MonoBehaviour
{
    public static CreateLevelpreview Intance;

    private TextAsset _selectTextAsset;
    public bool FinshScreenShot = false;

    private List<int> _selectLevelList = new List<int>();

    void Awake()
    {
        Intance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        CreateLevelList();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            StartCoroutine(CreatePng());
        }
    }

    /// <summary>
    /// 读取选中关卡信息
    /// </summary>
    private void CreateLevelList()
    {
        _selectTextAsset = Resources.Load("SelectLevel") as TextAsset;
        string[] selectLevel = _selectTextAsset.text.Split('\n');
        for (int i = 0; i < selectLevel.Length; i++)
        {
            // Each line is trimmed, which also drops a trailing '\r', then parsed; a blank line,
            // such as one left by a final newline, makes Convert.ToInt32 throw.
            _selectLevelList.Add(Convert.ToInt32(selectLevel[i].Trim()));
        }


    }


    private IEnumerator CreatePng()
    {
        yield return null;
        for (int i = 0; i < _selectLevelList.Count; i++)
        {
            yield return null;
           
            Debug.Log(i);
            SolitaireGame.AppMain.Instance.UserData.Level = _selectLevelList[i];
            SolitaireGame.AppMain.Instance.CurLevel = _selectLevelList[i];
            
            UIManager.Instance.OpenUI("GameInterval");
            UIManager.Instance.GetUI("QuickGame").GetComponent<UICtrlGame>().Save();
            // Yields one frame per pass while FinshScreenShot is true and moves on to the next
            // level as soon as it is false.
            while (true)
            {
                if (FinshScreenShot)
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }
        }

        // Logged once every listed level has been processed.
        Debug.Log("sucesss");
    }

}
