/*
 * Drives the menu and level screens: it loads the four level high scores from PlayerPrefs, writes
 * them into Text labels as percentages and handles button clicks that load scenes, open the store
 * page or show an ad. Awake reads the saved values before Start formats them. The Level*HighScore
 * methods can refresh the labels later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI : MonoBehaviour
{
    //Highscores
    public int HighScore, L2HighScore, L3HighScore, L4HighScore;
    public Text highscore1, highscore2, highscore3, highscore4;
    private int unlocker = 1;
    //Characters purchased
    public int player2purchased, player3purchased, player4purchased;
    public int level2Unlocked, level3Unlocked, level4Unlocked;
    public int coins;

	void Awake()
	{
		// Each read has its own try so one failure does not skip the rest. PlayerPrefs.GetInt
		// returns 0 for a missing key, so a level never played shows 0.
		try 
		{
			HighScore = PlayerPrefs.GetInt("HighScore");
		} 
		catch 
		{
		
		}
		try 
		{
			L2HighScore = PlayerPrefs.GetInt("L2HighScore");
		} 
		catch 
		{
		
		}
		try 
		{
			L3HighScore = PlayerPrefs.GetInt("L3HighScore");
		} 
		catch 
		{
		
		}
		try 
		{
			L4HighScore = PlayerPrefs.GetInt("L4HighScore");
		} 
		catch 
		{
		
		}
	}

    void OnEnable()
    {
    }

    void Start()
    {
		// The labels are set in separate try blocks, so a scene that assigns only some of the four
		// Text fields still fills the others.
		try 
		{
			highscore1.text = "Highscore " + HighScore + "%";
		} 
		catch 
		{
		
		}
		try 
		{
			highscore2.text = "Highscore " + L2HighScore + "%";
		} 
		catch 
		{
		
		}
		try 
		{
			highscore3.text = "Highscore " + L3HighScore + "%";
		} 
		catch 
		{
		
		}
		try 
		{
			highscore4.text = "Highscore " + L4HighScore + "%";
		} 
		catch 
		{
		
		}
    }

    public void Level1HighScore()
    {
        // Unlike Start, these refresh methods are not guarded and throw if the matching Text field
        // is unassigned.
        highscore1.text = "Highscore " + HighScore + "%";
    }
    public void Level2HighScore()
    {
        highscore2.text = "Highscore " + L2HighScore + "%";
    }
    public void Level3HighScore()
    {
        highscore3.text = "Highscore " + L3HighScore + "%";
    }
    public void Level4HighScore()
    {
        highscore4.text = "Highscore " + L4HighScore + "%";
    }

    public void shareButton()
    {
    }

	public void adsButton()
	{
	}
	public void restoreButton()
	{
	}
    public void levelMenuButton()
    {
        // Scene index 0 is used by both the level menu and the home button.
        SceneManager.LoadScene(0);
    }
    public void homeButton()
    {
        SceneManager.LoadScene(0);
    }

	public void rateButton ()
	{
		Application.OpenURL("market://details?id=com.example.runner");
	}

    public void leaderboardButton()
    {
    }

    public void rewardsButton()
    {
        // The interstitial is requested through the admob plugin's singleton.
        admob.Admob.Instance().showInterstitial();
    }

    public void HandleRewards()
    {
    }

    public void onRewardedVideoLoadedEvent()
    {
    }

    public void level1Button()
    {
        SceneManager.LoadScene(1);
    }
    public void level2Button()
    {
        SceneManager.LoadScene(2);
    }
    public void level3Button()
    {
        SceneManager.LoadScene(3);
    }
    public void level4Button()
    {
        SceneManager.LoadScene(4);
    }
	public void level5Button()
	{
		SceneManager.LoadScene(5);
	}
    public void restartButton()
    {
        // Reloading by the active scene's name restarts the current level from its initial state.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
