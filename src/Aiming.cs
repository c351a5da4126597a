using UnityEngine;

/// <summary>
///         Rotates the playercharacter to face towards the mouse cursor.
/// </summary>

public class Aiming : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The result keeps the camera's z, so the direction below has a non-zero z part that
        // LookRotation sorts out with Vector3.forward as the facing axis.
        var lookPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Rotating around forward with the cursor as "up" turns the sprite's local up toward the
        // mouse.
        transform.rotation = Quaternion.LookRotation(Vector3.forward, lookPos - transform.position);

    }
}
