/*
 * Holds ten child objects that are each switched on by their own public method. Each method only
 * calls SetActive(true) on its field, and nothing here turns them off again, so enabled parts stay
 * active.
 */
using UnityEngine;

/// <summary>
///         Script that activates the corresponding components on the creature after each level.
/// </summary>

public class MonsterEvolution : MonoBehaviour
{
    /// <summary>
    /// Each field needs an object assigned in the Inspector before its enable method is called, or
    /// the SetActive call fails.
    /// </summary>
    public GameObject melee;
    public GameObject ranged;
    public GameObject slow;
    public GameObject fast;
    public GameObject push;
    public GameObject pull;
    public GameObject fire;
    public GameObject ice;
    public GameObject offence;
    public GameObject defence;

    public void enableMelee()
    {
        melee.SetActive(true);
    }

    public void enableRanged()
    {
        ranged.SetActive(true);
    }

    public void enableSlow()
    {
        slow.SetActive(true);
    }

    public void enableFast()
    {
        fast.SetActive(true);
    }

    public void enablePush()
    {
        push.SetActive(true);
    }

    public void enablePull()
    {
        pull.SetActive(true);
    }

    public void enableFire()
    {
        fire.SetActive(true);
    }

    public void enableIce()
    {
        ice.SetActive(true);
    }

    public void enableOffence()
    {
        offence.SetActive(true);
    }

    public void enableDefence()
    {
        defence.SetActive(true);
    }
}
