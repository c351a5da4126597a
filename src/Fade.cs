using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fade : MonoBehaviour
{
    public float transitionTime = 1f;
    public Animator transition;
    // Update is called once per frame
    void Update()
    {
        // This runs every frame, so Start is set again and a new coroutine is begun on each frame.
        TransitionAnimator();
    }

    public void TransitionAnimator()
    {
        transition.SetBool("End", false);
        transition.SetBool("Start", true);
        StartCoroutine(TransitionAnimation(0));
    }

    /// <summary>
    /// The animation parameter is not used.
    /// </summary>
    IEnumerator TransitionAnimation(int animation)
    {
        // End becomes true only transitionTime seconds after a call, so the two flags take turns.
        yield return new WaitForSeconds(transitionTime);
        transition.SetBool("Start", false);
        transition.SetBool("End", true);
    }

}
