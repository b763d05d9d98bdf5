/*
 * Keeps a sound button's sprite in step with the stored "SoundControl" value and lets the button
 * toggle it. A value of 1 shows Off and 0 shows On. Because Update reads the value every frame,
 * the sprite also follows changes saved by other scripts, such as muteSounds.
 */
using UnityEngine;
using UnityEngine.UI;
public class soundControl : MonoBehaviour
{
    public int SoundControl;
    public Image SoundButton;
    public Sprite On;
    public Sprite Off;

    private void Awake()
    {
        SoundControl = PlayerPrefs.GetInt("SoundControl");
    }

    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
        // Reading PlayerPrefs every frame also brings the field up to date before the next
        // ChangeSound call.
        SoundControl = PlayerPrefs.GetInt("SoundControl");

        if (SoundControl == 1)
        {
            SoundButton.sprite = Off;
        }
        else
        if (SoundControl == 0)
        {
            SoundButton.sprite = On;
        }
    }

    public void ChangeSound()
    {
        // Values other than 0 or 1 are ignored, so the toggle does nothing until something stores
        // 0 or 1.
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
