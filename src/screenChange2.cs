/*
 * Switches the menu between the main and level screens through the Animator bool "LevelScreen".
 * Opening the level screen also calls Trig on the first IntroTrigger found, and Awake sets vSync
 * and the target frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class screenChange2 : MonoBehaviour
{
    private Animator animator;
    private void Awake()
    {
        animator = GetComponent<Animator>();
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 60;
    }

    public void LevelScreen()
    {
        animator.SetBool("LevelScreen", true);
        FindObjectOfType<IntroTrigger>().Trig();
    }

    public void MainMenu()
    {
        animator.SetBool("LevelScreen", false);
    }
}
