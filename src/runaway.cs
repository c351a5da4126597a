using UnityEngine;

/// <summary>
///         Script that controls an enemy that runs away from the player when the player comes near.
/// </summary>

public class runaway : MonoBehaviour
{
    public float currentHealth = 20f;
    public float speed = 3f;
    public float fleeRange = 5f;
    private GameObject player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        // The enemy moves straight away from the player while the player is within its flee range.
        var away = transform.position - player.transform.position;
        if (away.magnitude < fleeRange)
        {
            transform.position += away.normalized * speed * Time.deltaTime;
        }
        // Destroy takes effect at the end of the frame, so each kill is counted once.
        if (currentHealth <= 0)
        {
            player.GetComponent<LevelsAndUI>().addScore();
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // The melee hit object is switched on for a moment by Shooting, so each attack hurts once.
        if (other.collider.tag == "Melee")
        {
            currentHealth -= 10f;
        }
    }
}
