/*
 * Keeps the bonus words a player has found, per level, in the protobuf file ans.bin under the
 * persistent data path. Read runs at Start and loads the file into _ansBonus. IsHaveAns queries
 * that set, and SaveBonus adds a word and then rewrites the whole file through Save.
 */
using System;
using UnityEngine;
using System.IO;
using ProtoBuf;
using System.Collections.Generic;

public class ReadAnsBonus : MonoBehaviour
{
    public static ReadAnsBonus Intance;
    private AnsBonus _ansBonus;
    private void Awake()
    {
        Intance = this;
    }
    void Start()
    {
        Read();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Read()
    {
        string path = Application.persistentDataPath + "/" + "ans.bin";
        // An empty file is created first, so OpenRead below never fails for a missing file.
        if (!File.Exists(path))
        {
            FileStream fs = File.Create(path);
            fs.Close();
        }
        using (FileStream fs2 = File.OpenRead(path))
        {
            des(fs2);
        }
    }
    void des(FileStream fs)
    {
        _ansBonus = Serializer.Deserialize<AnsBonus>(fs);
    }
    public void Save()
    {
        string path = Application.persistentDataPath + "/" + "ans.bin";
        // File.Create truncates any existing file, so each save replaces the whole stored set.
        using (FileStream fs = File.Create(path))
        {
            Serializer.Serialize(fs, _ansBonus);
        }
    }
    public bool IsHaveAns(int level, string word)
    {
        bool IsHave = false;
        if (_ansBonus.AnsBonusDic.ContainsKey(level))
        {
            if (_ansBonus.AnsBonusDic[level].Contains(word))
            {
                IsHave = true;
            }
        }
        return IsHave;
    }
    /// <summary>
    /// The first bonus word for a level not yet stored is added under that level alone.
    /// </summary>
    public void SaveBonus(int level, string word)
    {
        if (_ansBonus.AnsBonusDic.ContainsKey(level))
        {
            // HashSet.Add ignores a word that is already stored, but the file is still rewritten.
            _ansBonus.AnsBonusDic[level].Add(word);
        }
        else
        {
            _ansBonus.AnsBonusDic.Add(level, new HashSet<string>() { word });
        }
        Save();
    }
}

[ProtoContract]
public class AnsBonus
{
    [ProtoMember(1)]
    public Dictionary<int, HashSet<string>> AnsBonusDic = new Dictionary<int, HashSet<string>>();
}
