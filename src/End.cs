using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
///         Script that controls the behaviour of the cutscene after the final boss battle.
/// </summary>

public class End : MonoBehaviour
{
    // Script controls the cutscene after the final boss battle
    void Start()
    {
        // The cutscene plays for 5 seconds before the main menu loads.
        Invoke("EndGame", 5);
    }

    public void EndGame()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
