/*
 * Saves level 1 as the record and updates the high-score label to match.
 */
using TMPro;
using UnityEngine;

public class ResetScore : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI HighestScore;
    
    public void Reset()
    {
        DataSaver.SavePlayerData(new PlayerData(1));
        HighestScore.text = "Highest Record 1";
    }
}
