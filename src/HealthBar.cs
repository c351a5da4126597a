using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    // access to the Image's Component
    public Image healthbar;

    /// <summary>
    /// The fraction is expected in 0 to 1, where 1 is a full bar.
    /// </summary>
    public void UpdateHealth(float fraction)
    {
        healthbar.fillAmount = fraction;
    }

}
