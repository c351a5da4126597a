using UnityEngine;

/// <summary>
///         Script that controls the behaviour for bullets fired by the player.
/// </summary>

// Controls the behaviour for bullets fired by the player

public class Bullet : MonoBehaviour
{
    [SerializeField] public Sprite fireSprite;
    [SerializeField] public Sprite iceSprite;
    [SerializeField] public GameObject fireParticle;
    [SerializeField] public GameObject iceParticle;
    public GameObject player;
    private float damage = 10f;

    void Awake()
    {
        // Looked up in Awake so the Shooting flags can be read in Start.
        player = GameObject.FindGameObjectWithTag("Player");
    }
    void Start()
    {
        // Stray bullets are removed after 5 seconds even if they never hit anything.
        Destroy(gameObject, 5);
        // If both fire and ice are on, ice runs second, so its sprite wins while both particle
        // effects are shown.
        if(player.GetComponent<Shooting>().fire)
        {
            setFire();
        }
        if(player.GetComponent<Shooting>().ice)
        {
            setIce();
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // Enemy gets damage if bullet touches it
        if (other.collider.tag == "Enemy")
        {
            // An enemy may have either AI script, and each one keeps its own health field.
            if(other.gameObject.GetComponent<runaway>() != null)
            {
                other.gameObject.GetComponent<runaway>().currentHealth -= damage;
            }
            if(other.gameObject.GetComponent<MageAi>() != null)
            {
                other.gameObject.GetComponent<MageAi>().currentHealth -= damage;
            }
            // A bullet is spent on the first enemy it touches, whatever that enemy's type.
            Destroy(gameObject);
        }
        // Bullets disappear as soon as they touch a wall
        if (other.collider.tag == "Wall")
        {
            Destroy(gameObject);
        }
    }

    public void setFire()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = fireSprite;
        fireParticle.SetActive(true);
    }

    public void setIce()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = iceSprite;
        iceParticle.SetActive(true);
    }
}
