/*
 * Plays a two-step fade on the assigned Animator: Start raises the "Start" flag, and after
 * transitionTime seconds a coroutine lowers it and raises "End" instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fade : MonoBehaviour
{
    /// <summary>
    /// Seconds between raising "Start" and switching to "End"; the default is 1.
    /// </summary>
    public float transitionTime = 1f;
    public Animator transition;
    // Start is called once, when the fade object begins
    void Start()
    {
        TransitionAnimator();
    }

    public void TransitionAnimator()
    {
        transition.SetBool("End", false);
        transition.SetBool("Start", true);
        StartCoroutine(TransitionAnimation(0));
    }

    IEnumerator TransitionAnimation(int animation)
    {
        yield return new WaitForSeconds(transitionTime);
        transition.SetBool("Start", false);
        transition.SetBool("End", true);
    }

}
