/*
 * Saves and loads the game data as a binary file in the persistent data folder. saveData writes
 * MainGameManager's gameData whole. loadData reads the file through a binder that limits which
 * types may appear, then copies the result into the existing gameData, so that object must already
 * be set up.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaveData
{
    private static string filePath = string.Empty;

    private static string fileName = "meep_beta_03";

    public static void loadData()
    {
        SaveData.setFilePath();
        // With no file yet, loading does nothing and the current gameData stays as it is.
        if (File.Exists(SaveData.filePath))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            binaryFormatter.Binder = new SaveDataBinder();
            GameData gameData;
            // Closed also when the binder refuses the file.
            using (FileStream fileStream = File.Open(SaveData.filePath, FileMode.Open))
            {
                gameData = (GameData)binaryFormatter.Deserialize(fileStream);
            }
            // The loaded object is copied into the existing one rather than assigned in its place.
            gameData.copyInto(MainGameManager.instance.gameData);
        }
    }

    public static void saveData()
    {
        SaveData.setFilePath();
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream fileStream = File.Create(SaveData.filePath);
        binaryFormatter.Serialize(fileStream, MainGameManager.instance.gameData);
        fileStream.Close();
    }

    private static void setFilePath()
    {
        // The path is built on the first call and reused after that.
        if (SaveData.filePath == string.Empty)
        {
            SaveData.filePath = Application.persistentDataPath + "/" + SaveData.fileName + ".dat";
        }
    }

    // Only lets the save file hold the game's own types, generic collections and simple values.
    private sealed class SaveDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // A name that does not resolve gives null and is refused like any type outside the
            // allowed set; the exception ends Deserialize and propagates out of loadData.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            bool allowed = type != null &&
                (type.Assembly == typeof(GameData).Assembly ||
                 type == typeof(string) ||
                 type.Namespace == "System.Collections.Generic" ||
                 (type.Namespace == "System" && type.IsValueType));
            if (!allowed)
            {
                throw new SerializationException("Unexpected type in save data: " + typeName);
            }
            return type;
        }
    }
}
