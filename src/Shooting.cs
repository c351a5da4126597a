/*
 * Turns a left click into attacks. When ranged is set, it spawns a bullet at firePoint and pushes
 * it forward. When melee is set, it activates the melee hitbox briefly and shows the cone sprite
 * for half a second. The public enable methods only set flags; Bullet reads fire and ice when it
 * starts to pick its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///         Script that controls the behaviour for player attacking.
/// </summary>

public class Shooting : MonoBehaviour
{
    public bool ranged;
    public bool melee;
    public bool fire;
    public bool ice;
    public Transform firePoint;
    public GameObject bulletPrefab;
    public GameObject meleeAttackObject;
    public GameObject cone;
    public float bulletForce = 20f;
    public float timer;
    private bool timerActivated = false;

    // Update is called once per frame
    void Update()
    {
        // LMB Pressed
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            // For ranged attack
            if (ranged == true)
            {
                Shoot();
            }
            // For melee attack
            if (melee == true)
            {
                timerActivated = true;
                MeleeAttack();
                cone.GetComponent<SpriteRenderer>().enabled = true;
                // The cone stays visible for 0.5 s; Update counts timer down each frame and hides
                // the cone once it reaches zero, about 30 frames at 60 fps.
                timer = 0.5f;   
            }
        }
        if(timerActivated)
        {
            timer -= Time.deltaTime;
        }
        if(timer <= 0)
        {
            timer = 0;
            cone.GetComponent<SpriteRenderer>().enabled = false;
            timerActivated = false;
        }
    }

    void Shoot()
    {
        GameObject bullet = Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
        Rigidbody2D brb = bullet.GetComponent<Rigidbody2D>();
        // Impulse mode applies bulletForce once, along firePoint's local up axis.
        brb.AddForce(firePoint.up * bulletForce, ForceMode2D.Impulse);
    }

    void MeleeAttack()
    {
        meleeAttackObject.SetActive(true);
        // The hitbox lives only 0.1 s, far shorter than the cone's half second on screen.
        Invoke("stopMeleeAttack",0.1f);
    }

    void stopMeleeAttack()
    {
        meleeAttackObject.SetActive(false);
    }
    public void enableShooting()
    {
        ranged = true;
    }
    public void enableMeleeAttack()
    {
        melee = true;
    }
    public void enableFire()
    {
        fire = true;
    }
    public void enableIce()
    {
        ice = true;
    }

}
