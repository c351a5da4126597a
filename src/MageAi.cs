using UnityEngine;

/// <summary>
///         Script that controls an enemy that hurts the player at intervals while the player is in its range.
/// </summary>

public class MageAi : MonoBehaviour
{
    public float currentHealth = 20f;
    public float attackRange = 6f;
    public int attackDamage = 10;
    public float attackInterval = 1f;
    private float timer;
    private GameObject player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0 && (player.transform.position - transform.position).magnitude < attackRange)
        {
            player.GetComponent<PlayerMovement>().TakeDamage(attackDamage);
            timer = attackInterval;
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
