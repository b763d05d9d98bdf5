/*
 * A sound toggle that flips the stored "SoundControl" value between 0 and 1 and swaps the button
 * sprite to match. Here 1 means muted, which is how the player scripts read it.
 */
using UnityEngine;
using UnityEngine.UI;

public class muteSounds : MonoBehaviour
{
    public int SoundControl;
    public Image SoundButton;
    public Sprite On;
    public Sprite Off;

    private void Awake()
    {
        SoundControl = PlayerPrefs.GetInt("SoundControl");
    }

    public void ChangeSound()
    {
        // A stored value other than 0 or 1 matches neither branch, so pressing the button does
        // nothing.
        if (SoundControl == 1)
        {
            SoundControl = 0;
            PlayerPrefs.SetInt("SoundControl", SoundControl);
            SoundButton.sprite = On;

        }
        else
        if (SoundControl == 0)
        {
            SoundControl = 1;
            PlayerPrefs.SetInt("SoundControl", SoundControl);
            SoundButton.sprite = Off;
        }
    }
}
