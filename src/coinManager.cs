/*
 * Shows the saved "Coins" total as "+N" in this object's Text, re-reading PlayerPrefs every frame.
 * addCoins increments the total and saves it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class coinManager : MonoBehaviour {
    public int coins;
    public int newCoins;
    private Text text;
	void Awake()
    {
        text = GetComponent<Text>();
		coins = PlayerPrefs.GetInt ("Coins");
    }
    void Start ()
    {
        try
        {
            text.text = "+" + coins;
        }
        catch(Exception e)
        {
            
        }
	}
    public void menuCoins()
    {
        text.text = "+" + coins;
    }
	void Update () 
    {
		// Polling the preference each frame keeps the label current when other scripts, such as
		// the character shop, spend coins.
		coins = PlayerPrefs.GetInt ("Coins");
		
		try
        {
            text.text = "+" + coins;
        }
        catch(Exception e)
        {
            
        }
	}
    public void addCoins ()
    {
        // The field is incremented and written back immediately, so a coin pickup persists even if
        // the scene is left at once.
        coins++;
        PlayerPrefs.SetInt("Coins", coins);
    }
    public void updateCoins()
    {
        coins = PlayerPrefs.GetInt("Coins");
    }
}
