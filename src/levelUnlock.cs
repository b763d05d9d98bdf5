/*
 * Controls which of levels 2 to 4 can be played, keeping every unlock flag in PlayerPrefs. Awake
 * loads the stored flags, coin total and the best scores of levels 1 to 3. Start then runs three
 * steps for each level: unlock by score, set the lock image, and show or hide the purchase
 * controls. A level opens when the previous level's stored best is above 99, or when it is bought
 * with coins. Each method reads its flag from PlayerPrefs again, so the stored value decides, not
 * the field. A missing key reads as 0, so a fresh install starts with everything locked and no
 * coins.
 */
using UnityEngine;

using UnityEngine.UI;

public class levelUnlock : MonoBehaviour
{
    public int coins;
    private void Awake()
    {
        // HighScore, L2HighScore and L3HighScore are the bests that scoreManager saves for build
        // indexes 1, 2 and 3. Each one gates the level after it.
        level2Unlocked = PlayerPrefs.GetInt("level2Unlocked");
        HighScore = PlayerPrefs.GetInt("HighScore");
        coins = PlayerPrefs.GetInt("Coins");
        level3Unlocked = PlayerPrefs.GetInt("level3Unlocked");
        L2HighScore = PlayerPrefs.GetInt("L2HighScore");
        level4Unlocked = PlayerPrefs.GetInt("level4Unlocked");
        L3HighScore = PlayerPrefs.GetInt("L3HighScore");
    }

    private void Start()
    {
        // Each level's unlock check runs before its two display methods, so a level that the score
        // opens here is drawn as unlocked in the same Start.
        unlockLevel2();
        unlockLevel2Graphic();
        updateLevel2Status();

        unlockLevel3();
        unlockLevel3Graphic();
        updateLevel3Status();

        unlockLevel4();
        unlockLevel4Graphic();
        updateLevel4Status();
    }

    //LEVEL 2 CODE
    public int level2Unlocked;
    public int HighScore;
    public Button level2;
    public Image level2UnlockImage;
    public Image level2UnlockButtonImage;
    public Text level2UnlockButtonText;
    public Button level2UnlockButton;
    /// <summary>
    /// Prices can be changed in the Inspector, and the purchase check compares against them with a
    /// strict greater-than.
    /// </summary>
    public int level2Cost = 500;
    public void unlockLevel2Graphic()
    {
        // An unlock flag of 1 hides the lock image. Any other stored value, including the default
        // 0, shows it.
        level2Unlocked = PlayerPrefs.GetInt("level2Unlocked");
        if (level2Unlocked == 1)
        {
            level2UnlockImage.enabled = false;
        }
        else
        {
            level2UnlockImage.enabled = true;
        }
    }
    public void unlockLevel2() // unlocking for high score
    {
        level2Unlocked = PlayerPrefs.GetInt("level2Unlocked");
        // scoreManager caps scores at 100, so a best above 99 means 100% on level 1. Setting the
        // flag again when it is already 1 only makes the button interactable. This method never
        // sets interactable back to false.
        if(HighScore > 99 || level2Unlocked == 1)
        {
            level2.interactable = true;
            level2Unlocked = 1;
            PlayerPrefs.SetInt("level2Unlocked", level2Unlocked);
        }
    }
    public void unlockLevel2Coins()
    {
        level2Unlocked = PlayerPrefs.GetInt("level2Unlocked");
        // Coins are read again from PlayerPrefs so that coins collected since Awake are counted.
        coins = PlayerPrefs.GetInt("Coins");
        if (level2Unlocked == 1)
        {
            return;
        }
        else
        {
            // The balance must be strictly above the cost. With level2Cost 500, a balance of 500
            // is refused and a balance of 501 leaves 1 coin.
            if(coins > level2Cost)
            {
                level2Unlocked = 1;
                coins -= level2Cost;
                // The flag and the reduced balance are both saved before the three refresh calls.
                // Those calls read the flag back from PlayerPrefs and need the new value.
                PlayerPrefs.SetInt("level2Unlocked", level2Unlocked);
                PlayerPrefs.SetInt("Coins", coins);
                unlockLevel2();
                unlockLevel2Graphic();
                updateLevel2Status();
            }
            else
            {
                return;
            }
        }
    }
    public void updateLevel2Status() // to remove the buttons showing
    {
        level2Unlocked = PlayerPrefs.GetInt("level2Unlocked");
        // The unlock button, its image, its text and the lock image are shown or hidden together,
        // based only on the stored flag.
        if (level2Unlocked == 1)
        {
            level2UnlockButton.enabled = false;
            level2UnlockButtonImage.enabled = false;
            level2UnlockButtonText.enabled = false;
            level2UnlockImage.enabled = false;
        }
        else
        {
            level2UnlockButton.enabled = true;
            level2UnlockButtonImage.enabled = true;
            level2UnlockButtonText.enabled = true;
            level2UnlockImage.enabled = true;
        }
    }
    //LEVEL 3 CODE
    public int level3Unlocked;
    public int L2HighScore;
    public Button level3;
    public Image level3UnlockImage;
    public Image level3UnlockButtonImage;
    public Text level3UnlockButtonText;
    public Button level3UnlockButton;
    public int level3Cost = 1000;
    public void unlockLevel3Graphic()
    {
        level3Unlocked = PlayerPrefs.GetInt("level3Unlocked");
        if (level3Unlocked == 1)
        {
            level3UnlockImage.enabled = false;
        }
        else
        {
            level3UnlockImage.enabled = true;
        }
    }
    public void unlockLevel3() // unlocking for high score
    {
        level3Unlocked = PlayerPrefs.GetInt("level3Unlocked");
        // The same rule as level 2, with level 2's best gating level 3.
        if (L2HighScore > 99 || level3Unlocked == 1)
        {
            level3.interactable = true;
            level3Unlocked = 1;
            PlayerPrefs.SetInt("level3Unlocked", level3Unlocked);
        }
    }
    public void unlockLevel3Coins()
    {
        level3Unlocked = PlayerPrefs.GetInt("level3Unlocked");
        coins = PlayerPrefs.GetInt("Coins");
        if (level3Unlocked == 1)
        {
            return;
        }
        else
        {
            // At level3Cost 1000, a balance of 1000 is refused and 1001 leaves 1.
            if (coins > level3Cost)
            {
                level3Unlocked = 1;
                coins -= level3Cost;
                PlayerPrefs.SetInt("level3Unlocked", level3Unlocked);
                PlayerPrefs.SetInt("Coins", coins);
                unlockLevel3();
                unlockLevel3Graphic();
                updateLevel3Status();
            }
            else
            {
                return;
            }
        }
    }
    public void updateLevel3Status() // to remove the buttons showing
    {
        level3Unlocked = PlayerPrefs.GetInt("level3Unlocked");
        if (level3Unlocked == 1)
        {
            level3UnlockButton.enabled = false;
            level3UnlockButtonImage.enabled = false;
            level3UnlockButtonText.enabled = false;
            level3UnlockImage.enabled = false;
        }
        else
        {
            level3UnlockButton.enabled = true;
            level3UnlockButtonImage.enabled = true;
            level3UnlockButtonText.enabled = true;
            level3UnlockImage.enabled = true;
        }
    }
    //LEVEL 4 CODE
    public int level4Unlocked;
    public int L3HighScore;
    public Button level4;
    public Image level4UnlockImage;
    public Image level4UnlockButtonImage;
    public Text level4UnlockButtonText;
    public Button level4UnlockButton;
    public int level4Cost = 1500;
    public void unlockLevel4Graphic()
    {
        level4Unlocked = PlayerPrefs.GetInt("level4Unlocked");
        if (level4Unlocked == 1)
        {
            level4UnlockImage.enabled = false;
        }
        else
        {
            level4UnlockImage.enabled = true;
        }
    }
    public void unlockLevel4() // unlocking for high score
    {
        level4Unlocked = PlayerPrefs.GetInt("level4Unlocked");
        // The same rule as level 2, with level 3's best gating level 4.
        if (L3HighScore > 99 || level4Unlocked == 1)
        {
            level4.interactable = true;
            level4Unlocked = 1;
            PlayerPrefs.SetInt("level4Unlocked", level4Unlocked);
        }
    }
    public void unlockLevel4Coins()
    {
        level4Unlocked = PlayerPrefs.GetInt("level4Unlocked");
        coins = PlayerPrefs.GetInt("Coins");
        Debug.Log("trying to unlock level4");
        if (level4Unlocked == 1)
        {
            Debug.Log("trying to unlock level4 it's supposed to be unlocked already");
            return;
        }
        else
        {
            // At level4Cost 1500, a balance of 1500 is refused and 1501 leaves 1.
            if (coins > level4Cost)
            {
                Debug.Log("trying to unlock level4 we in the main script!");
                level4Unlocked = 1;
                coins -= level4Cost;
                PlayerPrefs.SetInt("level4Unlocked", level4Unlocked);
                PlayerPrefs.SetInt("Coins", coins);
                unlockLevel4();
                unlockLevel4Graphic();
                updateLevel4Status();
            }
            else
            {
                return;
            }
        }
    }
    public void updateLevel4Status() // to remove the buttons showing
    {
        level4Unlocked = PlayerPrefs.GetInt("level4Unlocked");
        if (level4Unlocked == 1)
        {
            level4UnlockButton.enabled = false;
            level4UnlockButtonImage.enabled = false;
            level4UnlockButtonText.enabled = false;
            level4UnlockImage.enabled = false;
        }
        else
        {
            level4UnlockButton.enabled = true;
            level4UnlockButtonImage.enabled = true;
            level4UnlockButtonText.enabled = true;
            level4UnlockImage.enabled = true;
        }
    }
}
