/*
 * A scene component that survives scene loads and holds a serialized list of level records; the
 * static Instance is whichever copy awoke last. SerLevelData holds one level's number, chapter and
 * words.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelDataObj : MonoBehaviour {
    static LevelDataObj _levelDataObj;
    [SerializeField]
    public List<SerLevelData> _LevelDatas = new List<SerLevelData>();
    public static LevelDataObj Instance
    {
        get
        {
            return _levelDataObj;
        }
    }
    void Awake()
    {
        _levelDataObj = this;
        DontDestroyOnLoad(gameObject);
    }
}

[System.Serializable]
public class SerLevelData
{
    public int Level;
    public int Chapter;
    public List<string> CommonWord;
    public List<string> Bonus;
    public string SortLetter;
    public bool awardWord = true;
}
