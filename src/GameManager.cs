using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts, levels up, ends and restarts a run, and keeps the best level.
/// </summary>
public class GameManager : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI HighestScore;
    [SerializeField] private TextMeshProUGUI LevelText;
    [SerializeField] private GameObject Piece;
    [SerializeField] private WaveManager WaveManager;
    [SerializeField] private Animator PlayCanvas;
    [SerializeField] private Animator EndCanvas;
    [SerializeField] private float GameOverDelay = 1;

    void Start()
    {
        HighestScore.text = "Highest Record " + LoadData().Level;
    }

    /// <summary>
    /// With no save yet, the best level is 1, as ResetScore saves it.
    /// </summary>
    public PlayerData LoadData()
    {
        PlayerData _data = DataSaver.LoadPlayerData();
        if (_data == null)
        {
            return new PlayerData(1);
        }
        return _data;
    }

    public void NextLevel()
    {
        PublicVariables.GameState.Level++;
        LevelText.text = "Level " + PublicVariables.GameState.Level;

        if (PublicVariables.GameState.Level > LoadData().Level)
        {
            PublicVariables.GameState.NewRecord = true;
            DataSaver.SavePlayerData(new PlayerData(PublicVariables.GameState.Level));
        }
    }

    public IEnumerator GameOver()
    {
        PublicVariables.GameState.PlayState = PublicVariables.PlayState.Gameover;
        yield return new WaitForSeconds(GameOverDelay);
        PlayCanvas.SetTrigger("Hide");
        EndCanvas.SetTrigger("Show");
    }

    /// <summary>
    /// The menu's play button. The piece stays inactive in the menu so its obstacles can't hit it.
    /// </summary>
    public void Play()
    {
        Piece.SetActive(true);
        PublicVariables.GameState.PlayState = PublicVariables.PlayState.Play;
        PlayCanvas.SetTrigger("Show");
        WaveManager.Reset();
    }

    /// <summary>
    /// The end screen's button. The shared static state outlives the scene, so it is put back first.
    /// </summary>
    public void Restart()
    {
        PublicVariables.GameState.PlayState = PublicVariables.PlayState.Begin;
        PublicVariables.BonusStates.OnImmunity = false;
        PublicVariables.BonusStates.OnMinimizer = false;
        PublicVariables.BonusStates.OnSlowMotion = false;
        PublicVariables.BonusStates.SlowMotion = 1;
        PublicVariables.ObstaclesClass.ObstaclesScaleMultiplier = 1;
        PublicVariablesManager.ResetPublicVariables();
        SceneManager.LoadScene(1);
    }
}
