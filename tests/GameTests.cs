/*
 * Plays the example game through Game.Command and checks what it prints and saves. The constructor
 * deletes the save file and points Console output at a new StringWriter, and xUnit builds a fresh
 * class instance for each test. Saved values are therefore set before Game.Start, which rebuilds
 * the build list and loads the menu that reads them. Play returns only the text printed by its own
 * commands, so asserts ignore earlier output. Expected strings join adjacent Show lines with "\n",
 * so they also fix the order Game creates objects in.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes with its commands from an empty save, one test for each part of
/// the game, then the rules that the parts rest on.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Running 300 frames without a tap ends at the obstacle; the tests expect the player stopped
    /// at x = 19, shown as 39%.
    /// </summary>
    const string crash = "run 300";
    /// <summary>
    /// Run 10 moves the player to x = 1.00, so a frame moves 0.1 units. After 160 frames x = 16,
    /// inside the 15 to 18 window for jumping the obstacle. The next 400 frames carry the player
    /// well past the flag at x = 50.
    /// </summary>
    readonly string[] win = { "run 160", "tap", "run 400" };
    readonly StringWriter screen = new StringWriter();

    public GameTests()
    {
        // File.Delete does not throw when the file is absent, so the first test also starts from
        // an empty save.
        File.Delete("PlayerPrefs.txt");
        Console.SetOut(screen);
    }

    // Runs the commands and returns what they printed.
    string Play(params string[] commands)
    {
        // Everything printed so far stays in the writer; this offset marks where this call's
        // output begins.
        int start = screen.ToString().Length;
        foreach (string command in commands)
        {
            Game.Command(command);
        }
        return screen.ToString().Substring(start);
    }

    static float Height()
    {
        // This is the vertical velocity, not a height, of the Rigidbody2D that FindObjectOfType
        // returns.
        return UnityEngine.Object.FindObjectOfType<Rigidbody2D>().velocity.y;
    }

    [Fact]
    public void AdsAreSetUpAndABannerShownAtStart()
    {
        Game.Start();
        Assert.Contains("admob: set up banner", screen.ToString());
        Assert.Contains("admob: Banner banner shown at BOTTOM_CENTER", screen.ToString());
    }

    [Fact]
    public void PlayOpensTheLevelScreenAndBackCloses()
    {
        Game.Start();
        Assert.Contains("Menu triggers [] bools [LevelScreen=True]\nIntro triggers [Trigger]", Play("click Play", "show"));
        Assert.Contains("Menu triggers [] bools [LevelScreen=False]", Play("click Back", "show"));
    }

    [Fact]
    public void MenuShowsSavedHighScores()
    {
        PlayerPrefs.SetInt("HighScore", 100);
        PlayerPrefs.SetInt("L2HighScore", 57);
        PlayerPrefs.SetInt("L4HighScore", 8);
        Game.Start();
        // Level 1 reads the key "HighScore" and the others read "L<n>HighScore"; level 3 has no
        // saved key, so it shows 0%.
        Assert.Contains("\"Highscore 100%\"\nHighscore2 text \"Highscore 57%\"\nHighscore3 text \"Highscore 0%\"\nHighscore4 text \"Highscore 8%\"", Play("show"));
    }

    [Fact]
    public void FinishingALevelOpensTheNext()
    {
        PlayerPrefs.SetInt("HighScore", 100);
        Game.Start();
        string menu = Play("show");
        // A level-1 best of 100 opens Level2 and hides its lock, unlock button and price. Level3
        // stays shut.
        Assert.Contains("Level2 image on pressable\nLock2 image off\nUnlock2 image off not pressable\nUnlock2Price text hidden\nLevel3 image on not pressable", menu);
        Assert.Equal(1, PlayerPrefs.GetInt("level2Unlocked"));
    }

    [Fact]
    public void CoinsUnlockALevel()
    {
        PlayerPrefs.SetInt("Coins", 1200);
        Game.Start();
        // 1200 - 1000 leaves 200, which is too few for Unlock4's 1500, so the second click changes
        // nothing.
        Assert.Contains("Level3 image on pressable\nLock3 image off", Play("click Unlock3", "show"));
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("level3Unlocked"));
        Assert.Contains("Level4 image on not pressable", Play("click Unlock4", "show"));
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void ShopBuysAndSelectsCharacters()
    {
        PlayerPrefs.SetInt("Coins", 2000);
        Game.Start();
        Assert.Contains("Character1 image on pressable", Play("click Characters", "show"));
        string shop = Play("click Buy3", "show");
        Assert.Contains("Character3 image on pressable", shop);
        Assert.Contains("Buy3 image on not pressable", shop);
        Assert.Contains("Selector1 image off\nSelector2 image off\nSelector3 image on", shop);
        Assert.Contains("Buy3Coin image off", shop);
        // 2000 - 1500 = 500 is left, too few for Buy4's 4000. Pressing Character4 unbought
        // therefore keeps PlayerSet at 3.
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("player3Purchased"));
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerSet"));
        Assert.Contains("Buy4 image on pressable", Play("click Buy4", "click Character4", "show"));
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerSet"));
        Assert.Contains("Selector1 image on", Play("click Character1", "show"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerSet"));
        Assert.DoesNotContain("Character1", Play("click Characters", "show"));
    }

    [Fact]
    public void CoinTotalFollowsTheSave()
    {
        PlayerPrefs.SetInt("Coins", 42);
        Game.Start();
        Assert.Contains("Coins text \"+42\"", Play("show"));
        PlayerPrefs.SetInt("Coins", 43);
        // A new saved total shows after one frame without reloading the scene.
        Assert.Contains("Coins text \"+43\"", Play("run 1", "show"));
    }

    [Fact]
    public void SoundSwitchesFlipTheSavedSetting()
    {
        Game.Start();
        // Muting the menu saves 1 and shows the Off sprite; the level's Mute then saves 0 again.
        Assert.Contains("Sound image on Off", Play("click Sound", "run 1", "show"));
        Assert.Equal(1, PlayerPrefs.GetInt("SoundControl"));
        Assert.Contains("Mute image on On", Play("click Level1", "click Mute", "show"));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundControl"));
    }

    [Fact]
    public void ButtonsNavigateBetweenScenes()
    {
        Game.Start();
        // From an empty save Level2 is not interactable, so the scene does not change.
        Assert.Contains("Level2 can't be pressed\nscene Menu, build index 0", Play("click Level2", "show"));
        Assert.Contains("scene Level5, build index 5", Play("click Level5", "show"));
        Play(crash);
        // Restart reloads build index 5 with the player back at its start, (0, 0.50).
        Assert.Contains("scene Level5, build index 5\nPlayer at (0.00, 0.50)", Play("click Restart", "show"));
        Assert.Contains("scene Menu, build index 0", Play(crash, "click Home", "show"));
        Play("click Level1");
        Play(win);
        Assert.Contains("scene Menu, build index 0", Play("click LevelMenu", "show"));
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Game.Start();
        Assert.Contains("open URL: market://details?id=com.example.runner", Play("click Rate"));
    }

    [Fact]
    public void RewardsShowAnInterstitial()
    {
        Game.Start();
        Assert.Contains("admob: interstitial shown", Play("click Rewards"));
    }

    [Fact]
    public void RunnerRunsAndJumpsAsTheSavedCharacter()
    {
        PlayerPrefs.SetInt("PlayerSet", 2);
        Game.Start();
        // PlayerSet 2 shows as the animator trigger "player2".
        Assert.Contains("Player at (1.00, 0.50) sprite triggers [player2]", Play("click Level1", "run 10", "show"));
        Assert.Contains("sound: Player plays jump", Play("tap", "run 1"));
        Assert.True(Height() > 6);
    }

    [Fact]
    public void JetpackThrustsAndPassesTheSpaceship()
    {
        Game.Start();
        // 150 more frames take the player from x = 1 to x = 16, past the trigger column at x = 12,
        // so the spaceship flies.
        Assert.Contains("Rocket=True", Play("click Level5", "tap", "run 10", "show"));
        Assert.Contains("Spaceship triggers [Fly]", Play("run 150", "show"));
        Assert.Contains("CrashedAnim=True", Play("run 25", "tap", "run 60", "show"));
        // Once crashed, the jetpack has no vertical speed and a later tap adds none.
        Assert.Equal(0, Height());
        Play("tap", "run 1");
        Assert.Equal(0, Height());
    }

    [Fact]
    public void CoinIsCountedAndGoneAfterATenthOfASecond()
    {
        Game.Start();
        // With a 1-wide player and a 0.5-wide coin at x = 5, the overlap starts when x + 0.5
        // passes 4.75. At frame 43 that is 4.8, while at frame 42 it is only 4.7.
        Assert.Contains("sound: Player plays coin", Play("click Level1", "run 43"));
        Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
        Assert.Contains("Coin1 sprite", Play("run 4", "show"));
        // The coin lasts 4 frames after the touch and is gone on the 5th; 5 frames at 0.1 units of
        // a 5-units-a-second run is a tenth of a second.
        Assert.DoesNotContain("Coin1", Play("run 1", "show"));
    }

    [Fact]
    public void FlagFinishesTheRunAtOneHundredPercent()
    {
        Game.Start();
        Play("click Level1");
        string end = Play(win[0], win[1], win[2], "show");
        Assert.Contains("bools [End=True]", end);
        Assert.Contains("Flag triggers [EndFlag]", end);
        Assert.Contains("Score text \"100%\"\nHighScoreText text \"Highest Score: 100%\"", end);
        Assert.Contains("Restart image on pressable\nLevelMenu image on pressable", end);
        Assert.Equal(100, PlayerPrefs.GetInt("HighScore"));
        Play("click Restart");
        scoreManager score = UnityEngine.Object.FindObjectOfType<scoreManager>();
        score.StartPoint.position = score.player.position = new Vector3(25, 0.5f);
        // With start and player moved to x = 25, the run overshoots EndPoint, yet the printed
        // score stops at 100%.
        Assert.Contains("Score text \"100%\"", Play("run 300", "show"));
    }

    [Fact]
    public void ObstacleEndsTheRun()
    {
        Game.Start();
        string end = Play("click Level1", crash, "show");
        Assert.Contains("admob: interstitial shown", end);
        // x = 19 is the obstacle at 20 less the two half-widths of 0.5.
        Assert.Contains("Player at (19.00, 0.50) sprite triggers [] bools [CrashedAnim=True]", end);
        Assert.Contains("Score text \"39%\"", end);
        Assert.Contains("Restart image on pressable\nHome image on pressable", end);
        Assert.Equal(1, PlayerPrefs.GetInt("timesDied"));
        // After 185 frames x = 18.5, past the jump window, so the run still crashes and the speed
        // ends at 0.
        Play("click Restart", "run 185", "tap", "run 60");
        Assert.Equal(0, Height());
    }

    [Fact]
    public void CameraKeepsRightOfThePlayer()
    {
        Game.Start();
        string level = Play("click Level1", "run 20", "show");
        Assert.Contains("Player at (2.00, 0.50) sprite\n", level);
        // 2 + 1.8 = 3.8, the camera's starting gap kept.
        Assert.Contains("Camera at (3.80, 1.00)", level);
    }

    [Fact]
    public void CloudAndSunDrift()
    {
        Game.Start();
        // Over 50 frames the cloud drifts 0.1 left and the sun 0.1 right.
        Assert.Contains("Cloud at (-0.10, 8.00)\nSun at (4.10, 10.00)", Play("run 50", "show"));
    }

    [Fact]
    public void PricesAreStrict()
    {
        PlayerPrefs.SetInt("Coins", 500);
        Game.Start();
        // 500 coins against a 500 price buys nothing; 501 buys and leaves 1.
        Assert.Contains("Level2 image on not pressable", Play("click Unlock2", "click Characters", "click Buy2", "show"));
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("level2Unlocked") + PlayerPrefs.GetInt("player2Purchased"));
        PlayerPrefs.SetInt("Coins", 501);
        Play("click Unlock2");
        Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
        PlayerPrefs.SetInt("Coins", 501);
        Play("click Buy2");
        Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("level2Unlocked") + PlayerPrefs.GetInt("player2Purchased"));
    }

    [Fact]
    public void LevelOpensByScoreOverNinetyNineOrItsFlagAndStaysOpen()
    {
        PlayerPrefs.SetInt("HighScore", 99);
        PlayerPrefs.SetInt("level3Unlocked", 1);
        Game.Start();
        // A best of 99 does not open Level2, but the saved level3Unlocked flag opens Level3 on its
        // own.
        Assert.Contains("Level2 image on not pressable", Play("show"));
        Assert.Contains("Level3 image on pressable", Play("show"));
        PlayerPrefs.SetInt("HighScore", 100);
        Game.Start();
        PlayerPrefs.SetInt("HighScore", 0);
        Game.Start();
        // Once a score of 100 has opened Level2, setting the best back to 0 keeps it open.
        Assert.Contains("Level2 image on pressable", Play("show"));
    }

    [Fact]
    public void ScoreIsTheWholePercentCappedAndSavedOnlyWhenBetterUnderItsLevelKey()
    {
        PlayerPrefs.SetInt("level2Unlocked", 1);
        PlayerPrefs.SetInt("L2HighScore", 50);
        Game.Start();
        // The crash's 39% is below the saved 50, so 50 stays.
        Assert.Contains("Score text \"39%\"\nHighScoreText text \"Highest Score: 50%\"", Play("click Level2", crash, "show"));
        Assert.Equal(50, PlayerPrefs.GetInt("L2HighScore"));
        scoreManager score = UnityEngine.Object.FindObjectOfType<scoreManager>();
        score.player.position = new Vector3(60, 0.5f);
        // Placing the player at x = 60, past the end, gives a capped 100, which is saved.
        score.ScoreCalc();
        Assert.Equal(100, PlayerPrefs.GetInt("L2HighScore"));
        Play("click Home", "click Level5");
        Assert.Contains("LevelMenu image on pressable", Play(win[0], win[1], win[2], "show"));
        Assert.DoesNotContain("Highest Score", Play("show"));
        // Level 5's win writes no high-score key, so the only matching line in the save is
        // L2HighScore.
        Assert.Single(File.ReadAllLines("PlayerPrefs.txt"), line => line.Contains("HighScore"));
    }

    [Fact]
    public void TapInTheAirThrustsOnlyTheJetpack()
    {
        Game.Start();
        // Five frames after the first tap the player is airborne; a second tap makes the runner
        // neither jump nor play its sound.
        Play("click Level1", "tap", "run 5");
        Assert.DoesNotContain("plays jump", Play("tap", "run 1"));
        Assert.True(Height() < 6);
        Game.Start();
        Play("click Level5", "tap", "run 5");
        Assert.Contains("plays jump", Play("tap", "run 1"));
        Assert.True(Height() > 6);
    }

    [Fact]
    public void InterstitialComesOnDeathsWhereTheCountModThreeIsOneOrZero()
    {
        // Starting at 1, the deaths bring the count to 2 and then 3: 2 mod 3 = 2 shows no ad,
        // while 3 mod 3 = 0 does.
        PlayerPrefs.SetInt("timesDied", 1);
        Game.Start();
        Assert.DoesNotContain("interstitial", Play("click Level1", crash));
        Assert.Contains("interstitial", Play("click Restart", crash));
        Assert.Equal(3, PlayerPrefs.GetInt("timesDied"));
    }

    [Fact]
    public void MutedCoinCountsSilently()
    {
        PlayerPrefs.SetInt("SoundControl", 1);
        Game.Start();
        // With SoundControl 1, both coins count with no sound line printed.
        Assert.DoesNotContain("sound:", Play("click Level1", "run 90"));
        Assert.Equal(2, PlayerPrefs.GetInt("Coins"));
    }
}
