using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
///         Script that controls the behaviour of the mainmenu in the game.
/// </summary>

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Start and Update are empty.
    /// </summary>
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Loads by scene name, so the name must match a scene in the build.
    /// </summary>
    public void StartGame()
    {
        SceneManager.LoadScene("Level1");
    }

    public void QuitGame()
    {
        // This has no effect in the editor.
        Application.Quit();
    }
}
