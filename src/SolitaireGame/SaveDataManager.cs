using System;
using System.IO;
using ProtoBuf;
using UnityEngine;

namespace SolitaireGame
{
    /// <summary>
    /// Writes and reads the save files in Application.persistentDataPath, one file per FileType:
    /// the app version, then the object in protobuf.
    /// </summary>
    public class SaveDataManager
    {
        private static string GetPath(FileType type)
        {
            return Application.persistentDataPath + "/" + type + ".bin";
        }

        public void SaveData(object data, Version version, FileType type)
        {
            using (FileStream fs = File.Create(GetPath(type)))
            {
                new BinaryWriter(fs).Write(version.ToString());
                Serializer.NonGeneric.Serialize(fs, data);
            }
        }

        /// <summary>
        /// Returns null when the file does not exist yet.
        /// </summary>
        public T LoadData<T>(FileType type) where T : class
        {
            string path = GetPath(type);
            if (!File.Exists(path))
                return null;
            using (FileStream fs = File.OpenRead(path))
            {
                new BinaryReader(fs).ReadString();
                return Serializer.Deserialize<T>(fs);
            }
        }
    }
}
