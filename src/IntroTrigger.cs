/*
 * Sets the Animator's "Trigger" parameter whenever Trig is called, using the Animator cached from
 * this object in Awake.
 */
using UnityEngine;

public class IntroTrigger : MonoBehaviour
    {
        private Animator animator;

        void Awake()
        {
            animator = GetComponent<Animator>();
        }

        public void Trig()
        {
            

            animator.SetTrigger("Trigger");
        }
    }
