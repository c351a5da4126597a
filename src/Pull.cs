using UnityEngine;

/// <summary>
///         Script that controls the behaviour for the push and pull power ups that the player can choose in UI.
/// </summary>

// Script controls the behaviour for the push and pull power ups that the player can choose in UI

public class Pull : MonoBehaviour
{
    public float PullRadius;
    public float GravitationalPull;
    public float MinRadius;
    public float DistanceMultiplier;
    public LayerMask LayersToPull;
    
    void FixedUpdate()
    {
        foreach (Collider2D Object in Physics2D.OverlapCircleAll(transform.position, PullRadius, LayersToPull))
        {
            Rigidbody2D rb = Object.GetComponent<Rigidbody2D>();
            if (rb == null)
            {

                continue;
            }
            
            var dir = transform.position - Object.transform.position;

            // Objects closer than MinRadius are skipped, so a pull does not jitter bodies at the
            // centre.
            if (dir.magnitude < MinRadius)
            {
                continue;
            }

            // The falloff grows with squared distance, and adding 1 keeps the divisor at least 1.
            // With DistanceMultiplier 0.1 at distance 3, the divisor is 1.9.
            var distanceMultiplier = dir.sqrMagnitude * DistanceMultiplier + 1;

            // Push and pull differ only in the sign of GravitationalPull.
            rb.AddForce(dir.normalized * (GravitationalPull/distanceMultiplier) * rb.mass * Time.fixedDeltaTime);
        }
    }


    public void setPull()
    {
        GravitationalPull = 2000;
    }
    public void setPush()
    {
        GravitationalPull = -2000;
    }
}
