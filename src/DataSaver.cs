/*
 * Saves and loads a single PlayerData object as JSON in one fixed file under Unity's persistent
 * data path. Each save overwrites that file.
 */
using System.IO;
using UnityEngine;

public static class DataSaver
{
    public static void SavePlayerData(PlayerData _pd)
    {
        string json = JsonUtility.ToJson(_pd);
        File.WriteAllText(Application.persistentDataPath + "/PlayerData.mhb", json);
    }
    public static PlayerData LoadPlayerData()
    {
        string _loadPath = Application.persistentDataPath + "/PlayerData.mhb";

        if (File.Exists(_loadPath))
        {
            string json = File.ReadAllText(_loadPath);
            return JsonUtility.FromJson<PlayerData>(json);
        }
        else
        {
            Debug.LogError("Cant Save File in" + _loadPath);
            // If no file exists yet, callers get null instead of a default PlayerData and must
            // handle it.
            return null;
        }
    }
   
}
