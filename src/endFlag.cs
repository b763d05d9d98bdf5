/*
 * Fires the "EndFlag" animation trigger whenever any 2D collider enters this object's trigger.
 */
using UnityEngine;

public class endFlag : MonoBehaviour
{
    private Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }
    void OnTriggerEnter2D(Collider2D other)
    {
     
            animator.SetTrigger("EndFlag");
       
    }
}
