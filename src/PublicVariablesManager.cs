/*
 * Holds inspector-visible settings and provides ResetPublicVariables, which replaces the shared
 * bonus, handler and obstacle lists with new empty ones. At start, a ResetRecord of zero or more
 * is saved as the player's level.
 */
using System.Collections.Generic;
using UnityEngine;

public class PublicVariablesManager : MonoBehaviour
{
    [SerializeField] bool IsGameOver;
    [SerializeField] int Level;
    [SerializeField] bool NewRecord;

    [SerializeField] bool OnMinimizer;
    [SerializeField] bool OnSlowMotion;
    [SerializeField] bool OnImmunity;

    [SerializeField] float SlowMotion;
    [SerializeField] List<GameObject> Obstacles;
    [SerializeField] float ObstaclesScaleMultiplier;
    [SerializeField] int ResetRecord = -1;



    void Awake()
    {


    }

    public static void ResetPublicVariables()
    {
        PublicVariables.BonusStates.Bonuses = new List<GameObject>();
        PublicVariables.BonusStates.Handelers = new List<GameObject>();
        PublicVariables.ObstaclesClass.Obstacles = new List<GameObject>();
    }

    void Start()
    {
        // The default of -1 leaves saved data untouched, while 0 overwrites it with level 0.
        if (ResetRecord > -1)
        {
            DataSaver.SavePlayerData(new PlayerData(ResetRecord));
        }
    }
}
