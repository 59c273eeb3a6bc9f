/*
 * Saves and loads PlayerData as a binary file named player.fun in Application.persistentDataPath;
 * loading returns null when the file is missing.
 */
using System;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public static class SaveSystem
{
    public static void SavePlayer(Player player)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/player.fun";
        // FileMode.Create replaces any earlier save.
        FileStream stream = new FileStream(path, FileMode.Create);

        PlayerData data = new PlayerData(player);

       

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static PlayerData LoadPlayer ()
    {
        string path = Application.persistentDataPath + "/player.fun";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new PlayerDataBinder();
            // using closes the file even when the binder rejects what it holds.
            using FileStream stream = new FileStream(path, FileMode.Open);

            // as yields null if the root object is not a PlayerData.
            PlayerData data = formatter.Deserialize(stream) as PlayerData;
            stream.Close();

            return data;
        }
        else
        {
            // Callers get null and must handle it, as Player.LoadPlayer does.
            Debug.LogError("Save file not foundin " + path);
            return null;
        }
    }

    //セーブファイルから読み込める型を限定する
    private sealed class PlayerDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Only PlayerData and the float array behind its position field are accepted; any
            // other type name throws SerializationException, which escapes LoadPlayer.
            if (typeName == typeof(PlayerData).FullName) return typeof(PlayerData);
            if (typeName == typeof(float[]).FullName) return typeof(float[]);

            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
