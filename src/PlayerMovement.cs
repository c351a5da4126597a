using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
///         Script that controls the behaviour for player movement.
/// </summary>

public class PlayerMovement : MonoBehaviour
{
    [SerializeField]
    public float playerSpeed = 10f;
    
    private Rigidbody2D rb;

    /// <summary>
    /// Health changes are made with ints, and the bar gets a float ratio.
    /// </summary>
    public int maxHealth;
    public HealthBar healthbar;
    private int currentHealth;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        currentHealth = maxHealth;
    }

    public void TakeDamage(int damage)
    {
        // There is no lower clamp, and Update checks for death on the next frame.
        currentHealth -= damage;
        healthbar.UpdateHealth((float) currentHealth/ maxHealth);
    }

    void Update()
    {
        // Key presses to move the monster up, down, left or right
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
        // Velocity is set straight from the axis input, so movement is not affected by physics
        // forces other than collisions.
        rb.velocity = new Vector2(horizontal * playerSpeed,vertical * playerSpeed);

        // To quit to the main menu
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("MainMenu");
        }
        // To die when all health is gone
        if(currentHealth <= 0)
        {
            SceneManager.LoadScene("MainMenu");
        }
    }
    /// <summary>
    /// Trade-off: with maxHealth 100, speed 10 becomes 20, health becomes 50, and the player is
    /// fully healed.
    /// </summary>
    public void doubleSpeed()
    {
        playerSpeed *= 2;
        // Integer division drops the remainder, so 5 becomes 2.
        maxHealth /= 2;
        currentHealth = maxHealth;
        healthbar.UpdateHealth((float) currentHealth/ maxHealth);
    }

    public void halfSpeed()
    {
        playerSpeed /= 2;
        maxHealth *= 2;
        currentHealth = maxHealth;
        healthbar.UpdateHealth((float) currentHealth/ maxHealth);
    }


}
