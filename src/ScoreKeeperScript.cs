/*
 * Keeps a best score for each scene and a running total in PlayerPrefs. saveScore stores a new
 * score only when it beats the saved one, and updateTotalScore moves the total by the difference,
 * so the total stays the sum of the best scores saved through saveScore.
 */
using UnityEngine;

public class ScoreKeeperScript : MonoBehaviour
{
    public int getScore()
    {
        // The key depends on the loaded scene, so scores are read and written for whichever level
        // is running.
        string key = "score" + Application.loadedLevelName;
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        return 0;
    }

    public int getTotalScore()
    {
        if (PlayerPrefs.HasKey("totalScore"))
        {
            return PlayerPrefs.GetInt("totalScore");
        }
        return 0;
    }

    public void saveScore(int newScore)
    {
        string key = "score" + Application.loadedLevelName;
        if (PlayerPrefs.HasKey(key))
        {
            int oldScore = PlayerPrefs.GetInt(key);
            // Equal or lower scores change nothing, neither the level entry nor the total.
            if (oldScore < newScore)
            {
                PlayerPrefs.SetInt(key, newScore);
                this.updateTotalScore(newScore, oldScore);
            }
        }
        else
        {
            PlayerPrefs.SetInt(key, newScore);
            this.updateTotalScore(newScore, 0);
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Subtracts the old best and adds the new one. Example: total 200, old 50, new 80 gives 230.
    /// </summary>
    private void updateTotalScore(int newScore, int oldScore)
    {
        int total = 0;
        if (PlayerPrefs.HasKey("totalScore"))
        {
            total = PlayerPrefs.GetInt("totalScore");
            total -= oldScore;
            total += newScore;
            PlayerPrefs.SetInt("totalScore", total);
        }
        else
        {
            // With no saved total the count starts from zero, so the stored total becomes newScore
            // minus oldScore.
            total -= oldScore;
            total += newScore;
            PlayerPrefs.SetInt("totalScore", total);
        }
    }
}
