/*
 * Plays the Animator trigger "Fly" when the jetpack player's "spaceshipTrigger" contact calls Fly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class spaceships : MonoBehaviour
{
    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void Fly()
    {
        animator.SetTrigger("Fly");
    }
}
