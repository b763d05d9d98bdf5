/*
 * Turns the player's horizontal position into a percentage of the level's length and shows it. It
 * also keeps a best score for each of build indexes 1 to 4 in PlayerPrefs. Awake loads the four
 * stored bests. The player scripts call ScoreCalc when a run ends, on a crash or at the end
 * trigger. ScoreCalc chooses the best-score key from the active scene's build index and updates
 * that best only on a strict improvement. Scenes with any other index change nothing. levelUnlock
 * reads the first three bests to open later levels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class scoreManager : MonoBehaviour
{
    /// <summary>
    /// The Text on this same object shows the run's percentage.
    /// </summary>
    private Text text;

    /// <summary>
    /// Set on every ScoreCalc call in scenes 1 to 4, so it only describes the latest run.
    /// </summary>
    public bool newHighScore;
    public bool hasLost;
    public float score1;
    private Vector3 distanceWent;
    public Transform player;
    public Transform StartPoint;
    public Transform EndPoint;
    private float playerDistance;
    private float startDistance;
    private float endDistance;
    public float distancePercent;
    public int distancePercentInt;
    public int score;
    public int HighScore;
    public int L2HighScore;
    public int L3HighScore;
    public int L4HighScore;
    public Text highscoreText;
    void Awake()
    {
        text = GetComponent<Text>();
        // Missing keys read as 0, so a first run scoring 0 is not a new best.
        HighScore = PlayerPrefs.GetInt("HighScore");
        L2HighScore = PlayerPrefs.GetInt("L2HighScore");
        L3HighScore = PlayerPrefs.GetInt("L3HighScore");
        L4HighScore = PlayerPrefs.GetInt("L4HighScore");
    }
    public void ScoreCalc()
    {
        // Build index 1 saves under "HighScore", which levelUnlock uses to gate level 2.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            distanceWent.x = this.player.position.x - StartPoint.position.x;
            playerDistance = this.player.position.x;
            startDistance = StartPoint.position.x;
            // EndPoint must sit at a different x from StartPoint, or the division below is by
            // zero.
            endDistance = EndPoint.position.x;
            // Divides by the level's length, end minus start. For example, with the start at 0, the
            // end at 200 and the player at 150, the score is 75%.
            distancePercent = ((playerDistance - startDistance) / (endDistance - startDistance)) * 100;

            score1 = distancePercent;
            // Rounds to the nearest whole number; FloorToInt then just converts it to an int.
            score1 = Mathf.Round(score1);

            score = Mathf.FloorToInt(score1);
            // Only the upper end is capped. A player at 210 on a level running from 0 to 200
            // computes 105 and is stored as 100. A position left of StartPoint gives a negative
            // score.
            if (score > 100)
            {
                score = 100;
            }


            text.text = score + "%";
            //score code over heres the highscore

            if (HighScore < score)
            {
                // A strict comparison, so equalling the stored best leaves newHighScore false and
                // saves nothing.
                newHighScore = true;
                PlayerPrefs.SetInt("HighScore", score);
                HighScore = score;
            }
            else
            {
                newHighScore = false;
            }

            // Always shows the stored best, which after an improvement is this run's score.
            highscoreText.text = "Highest Score: " + HighScore + "%";
        }

        // Build index 2 saves under "L2HighScore", which levelUnlock uses to gate level 3.
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            distanceWent.x = this.player.position.x - StartPoint.position.x;
            playerDistance = this.player.position.x;
            startDistance = StartPoint.position.x;
            endDistance = EndPoint.position.x;
            distancePercent = ((playerDistance - startDistance) / (endDistance - startDistance)) * 100;

            score1 = distancePercent;
            score1 = Mathf.Round(score1);

            score = Mathf.FloorToInt(score1);
            if (score > 100)
            {
                score = 100;
            }


            text.text = score + "%";
            //score code over heres the highscore

            if (L2HighScore < score)
            {
                newHighScore = true;
                L2HighScore = score;
                PlayerPrefs.SetInt("L2HighScore", L2HighScore);
            }
            else
            {
                newHighScore = false;
            }

            highscoreText.text = "Highest Score: " + L2HighScore + "%";
        }

        // Build index 3 saves under "L3HighScore", which levelUnlock uses to gate level 4.
        if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            distanceWent.x = this.player.position.x - StartPoint.position.x;
            playerDistance = this.player.position.x;
            startDistance = StartPoint.position.x;
            endDistance = EndPoint.position.x;
            distancePercent = ((playerDistance - startDistance) / (endDistance - startDistance)) * 100;

            score1 = distancePercent;
            score1 = Mathf.Round(score1);

            score = Mathf.FloorToInt(score1);
            if (score > 100)
            {
                score = 100;
            }


            text.text = score + "%";
            //score code over heres the highscore

            if (L3HighScore < score)
            {
                newHighScore = true;
                L3HighScore = score;
                PlayerPrefs.SetInt("L3HighScore", L3HighScore);
            }
            else
            {
                newHighScore = false;
            }

            highscoreText.text = "Highest Score: " + L3HighScore + "%";
        }

        // Build index 4 saves under "L4HighScore". levelUnlock does not read this key.
        if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            distanceWent.x = this.player.position.x - StartPoint.position.x;
            playerDistance = this.player.position.x;
            startDistance = StartPoint.position.x;
            endDistance = EndPoint.position.x;
            distancePercent = ((playerDistance - startDistance) / (endDistance - startDistance)) * 100;

            score1 = distancePercent;
            score1 = Mathf.Round(score1);

            score = Mathf.FloorToInt(score1);
            if (score > 100)
            {
                score = 100;
            }

            text.text = score + "%";
            //score code over heres the highscore

            if (L4HighScore < score)
            {
                newHighScore = true;
                L4HighScore = score;
                PlayerPrefs.SetInt("L4HighScore", L4HighScore);
            }
            else
            {
                newHighScore = false;
            }

            highscoreText.text = "Highest Score: " + L4HighScore + "%";
        }
    }
}
