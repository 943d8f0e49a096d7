/*
 * Serializable holder for the saved level passed to DataSaver.SavePlayerData.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    public int Level;

    public PlayerData(int _level)
    {
        Level = _level;
    }
}
