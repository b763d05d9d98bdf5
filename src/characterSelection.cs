/*
 * Runs the character shop: it reads the selected character, coin balance and purchase flags from
 * PlayerPrefs, then shows prices and selection highlights to match. Awake and Start each refresh
 * the purchase buttons and the highlight. A click either selects an owned character or buys it,
 * subtracting its cost and saving coins, the purchase flag and the selection. Each purchase flag
 * counts as owned only when it equals 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class characterSelection : MonoBehaviour {

	public Button character1, character2, character3, character4, character2Unlock, character3Unlock, character4Unlock;
	public Image selectorBox, coin2Button;
	public Text coin2Text;
	public Image selector2Box, coin3Button;
	public Text coin3Text;
	public Image selector3Box, coin4Button;
	public Text coin4Text;
	public Image selector4Box;
	/// <summary>
	/// playerSet holds the chosen character (1 to 4) and is mirrored to the "PlayerSet" key. Each
	/// purchased flag is 1 when that character is owned.
	/// </summary>
	public int playerSet, coins, player2purchased, player3purchased, player4purchased;
	public GameObject CharacterPanel;
	private int player2cost = 500;
	private int player3cost = 1500;
	private int player4cost = 4000;
	/// <summary>
	/// The flag is true while the panel is closed. Each call to characterMenuActive1 flips the
	/// panel and this flag together.
	/// </summary>
	public bool openSlider = true;

	void Awake()
	{
		playerSet = PlayerPrefs.GetInt("PlayerSet");
		coins = PlayerPrefs.GetInt ("Coins");
		player2purchased = PlayerPrefs.GetInt("player2Purchased");
		player3purchased = PlayerPrefs.GetInt ("player3Purchased");
		player4purchased = PlayerPrefs.GetInt ("player4Purchased");
		characterSelectCheck ();
		characterCheck ();
	}
	void Start () 
	{
		characterSelectCheck ();
		characterCheck ();
	}
	public void characterMenuActive1()
	{
		if (openSlider == true) {
			CharacterPanel.gameObject.SetActive (true);
			openSlider = false;
		}
		else if (openSlider == false) {
			CharacterPanel.gameObject.SetActive (false);
			openSlider = true;
		}
	}
	/// <summary>
	/// An owned character hides its coin icon, price text and unlock button and becomes clickable.
	/// An unowned one shows the price and stays non-interactable.
	/// </summary>
	public void characterCheck()
	{
		if (player2purchased == 1) 
		{
			coin2Button.enabled = false;
			coin2Text.enabled = false;
			character2.interactable = true;
			character2Unlock.enabled = false;
		} 
		else 
		{
			coin2Button.enabled = true;
			coin2Text.enabled = true;
			character2.interactable = false;
			character2Unlock.enabled = true;
		}
		if (player3purchased == 1) 
		{
			coin3Button.enabled = false;
			coin3Text.enabled = false;
			character3.interactable = true;
			character3Unlock.enabled = false;
		} 
		else 
		{
			coin3Button.enabled = true;
			coin3Text.enabled = true;
			character3.interactable = false;
			character3Unlock.enabled = true;
		}
		if (player4purchased == 1) 
		{
			coin4Button.enabled = false;
			coin4Text.enabled = false;
			character4.interactable = true;
			character4Unlock.enabled = false;
		} 
		else 
		{
			coin4Button.enabled = true;
			coin4Text.enabled = true;
			character4.interactable = false;
			character4Unlock.enabled = true;
		}
	}
	/// <summary>
	/// Exactly one of the four selector images is enabled, matching playerSet.
	/// </summary>
	public void characterSelectCheck()
	{
		if (playerSet == 1) {
			selectorBox.enabled = true;
			selector2Box.enabled = false;
			selector3Box.enabled = false;
			selector4Box.enabled = false;
		}
		else if (playerSet == 2) {
			selectorBox.enabled = false;
			selector2Box.enabled = true;
			selector3Box.enabled = false;
			selector4Box.enabled = false;
		}
		else if (playerSet == 3) {
			selectorBox.enabled = false;
			selector2Box.enabled = false;
			selector3Box.enabled = true;
			selector4Box.enabled = false;
		}
        else if (playerSet == 4)
        {
            selectorBox.enabled = false;
            selector2Box.enabled = false;
            selector3Box.enabled = false;
            selector4Box.enabled = true;
        }
        else
        {
            // Any value outside 1 to 4, such as the 0 that GetInt returns on a first run, falls
            // back to character 1 and is saved so later loads agree.
            playerSet = 1;
            PlayerPrefs.SetInt("PlayerSet", playerSet);
            selectorBox.enabled = true;
            selector2Box.enabled = false;
            selector3Box.enabled = false;
            selector4Box.enabled = false;
        }
	}
	public void character1Selected()
	{
		playerSet = 1;
		PlayerPrefs.SetInt("PlayerSet",playerSet);
		selectorBox.enabled = true;
		selector2Box.enabled = false;
		selector3Box.enabled = false;
		selector4Box.enabled = false;
	}
    public void character2Selected()
	{
		// Coins are re-read from PlayerPrefs rather than trusting the field, since coinManager and
		// other scripts write the same key.
		coins = PlayerPrefs.GetInt("Coins");
		if (player2purchased == 1) 
		{
			playerSet = 2;
			PlayerPrefs.SetInt("PlayerSet", playerSet);
			selectorBox.enabled = false;
			selector2Box.enabled = true;
			selector3Box.enabled = false;
			selector4Box.enabled = false;
		} 
		else if (coins > player2cost) 
		{
			playerSet = 2;
			player2purchased = 1;
			coins = coins - player2cost;
			PlayerPrefs.SetInt ("PlayerSet", playerSet);
			PlayerPrefs.SetInt("Coins",coins);
			PlayerPrefs.SetInt("player2Purchased", player2purchased);
			selectorBox.enabled = false;
			selector2Box.enabled = true;
			selector3Box.enabled = false;
			selector4Box.enabled = false;
			// The shop buttons are refreshed so the price display for this character disappears
			// right after buying.
			characterCheck ();
		} 
		else 
		{
			// Too few coins leaves the selection, balance and saved data unchanged.
			return;
		}
	}
	public void character3Selected()
	{
		coins = PlayerPrefs.GetInt("Coins");
		if (player3purchased == 1) 
		{
			playerSet = 3;
			PlayerPrefs.SetInt("PlayerSet", playerSet);
			selectorBox.enabled = false;
			selector2Box.enabled = false;
			selector3Box.enabled = true;
			selector4Box.enabled = false;
		} 
		else if (coins > player3cost) 
		{
			playerSet = 3;
			player3purchased = 1;
			coins = coins - player3cost;
			PlayerPrefs.SetInt ("PlayerSet", playerSet);
			PlayerPrefs.SetInt("Coins",coins);
			PlayerPrefs.SetInt ("player3Purchased", player3purchased);
			selectorBox.enabled = false;
			selector2Box.enabled = false;
			selector3Box.enabled = true;
			selector4Box.enabled = false;
			characterCheck ();
		} 
		else 
		{
			return;
		}
	}
	public void character4Selected()
	{
		coins = PlayerPrefs.GetInt("Coins");
		if (player4purchased == 1) 
		{
			playerSet = 4;
			PlayerPrefs.SetInt("PlayerSet", playerSet);
			selectorBox.enabled = false;
			selector2Box.enabled = false;
			selector3Box.enabled = false;
			selector4Box.enabled = true;
		} 
		else if (coins > player4cost) 
		{
			playerSet = 4;
			player4purchased = 1;
			coins = coins - player4cost;
			PlayerPrefs.SetInt ("PlayerSet", playerSet);
			PlayerPrefs.SetInt("Coins",coins);
			PlayerPrefs.SetInt ("player4Purchased", player4purchased);
			selectorBox.enabled = false;
			selector2Box.enabled = false;
			selector3Box.enabled = false;
			selector4Box.enabled = true;
			characterCheck ();
		} 
		else 
		{
			return;
		}
	}
}
