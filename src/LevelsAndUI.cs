/*
 * Runs level progression through six choice panels. Start opens panel 1. Number keys 2 to 6, or
 * Score reaching exactly 5, 10, 15, 20 or 25, each open the next panel and show the cursor. Each
 * openLevel method hides all panels and the cursor, activates that level's object and moves the
 * player and camera to its spawn point. Key 7 or a Score of 30 loads the YouWin scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class LevelsAndUI : MonoBehaviour
{

    public GameObject player;

    public GameObject mainCamera;

    /// <summary>
    /// Raised by one on each addScore call; Update compares it for exact equality with 5, 10, 15,
    /// 20, 25 and 30.
    /// </summary>
    public int Score;

    public GameObject Level2;
    public GameObject Level3;
    public GameObject Level4;
    public GameObject Level5;
    public GameObject Level6;
    public GameObject level1spawnpoint;
    public GameObject level2spawnpoint;
    public GameObject level3spawnpoint;
    public GameObject level4spawnpoint;
    public GameObject level5spawnpoint;

    public GameObject level6spawnpoint;
    public GameObject choice1UI;
    public GameObject choice2UI;
    public GameObject choice3UI;
    public GameObject choice4UI;
    public GameObject choice5UI;
    public GameObject choice6UI;

    public Sprite stripePlayer;
    public Sprite circlePlayer;

    /// <summary>
    /// One-shot guards: once set, neither the key nor the score opens the matching panel again, so
    /// while Score stays at 5 across many frames, choice 2 opens only on the first one.
    /// </summary>
    private bool level2finish;
    private bool level3finish;
    private bool level4finish;
    private bool level5finish;
    private bool level6finish;
    [SerializeField]
    public Animator transitionAnim;


    private void Start()
    {
        openChoice1();
    }

    private void Update()
    {
        // Choice 1 has no guard flag, so each press of key 1 shows it again.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            openChoice1();
        }

        // Example: after the fifth addScore call Score is 5, so on the next frame choice 2 opens
        // and level2finish is set, which blocks every later frame.
        if (Input.GetKeyDown(KeyCode.Alpha2) || Score == 5)
        {
            if(!level2finish)
            {
                openChoice2();
                level2finish = true;
            }
        }
        if (Input.GetKeyDown(KeyCode.Alpha3) || Score == 10)
        {
            if(!level3finish)
            {
                openChoice3();
                level3finish = true;
            }
        }
        if (Input.GetKeyDown(KeyCode.Alpha4) || Score == 15)
        {
            if(!level4finish)
            {
                openChoice4();
                level4finish = true;
            }
        }
        if (Input.GetKeyDown(KeyCode.Alpha5) || Score == 20)
        {
            if(!level5finish)
            {
                openChoice5();
                level5finish = true;
            }
        }
        if (Input.GetKeyDown(KeyCode.Alpha6) || Score == 25)
        {
            if(!level6finish)
            {
                openChoice6();
                level6finish = true;
            }
        }
        // Loads the YouWin scene when key 7 is pressed or Score equals 30.
        if (Input.GetKeyDown(KeyCode.Alpha7) || Score == 30)
        {
            SceneManager.LoadScene("YouWin");

        }
    }
    /// <summary>
    /// Level 1 activates no level object and puts the camera 10 units back, while levels 2 to 6 use
    /// 40.
    /// </summary>
    public void openLevel1()
    {
        removeChoiceUI();
        player.transform.position = level1spawnpoint.transform.position;
        // The negative z offset places the camera in front of the 2D plane; a spawn at (3,4,0)
        // puts it at (3,4,-10).
        mainCamera.transform.position = level1spawnpoint.transform.position + new Vector3(0,0,-10);
    }

    public void openLevel2()
    {
        removeChoiceUI();
        // Earlier level objects are left as they are; this only switches the new one on.
        Level2.SetActive(true);
        player.transform.position = level2spawnpoint.transform.position;
        mainCamera.transform.position = level2spawnpoint.transform.position + new Vector3(0,0,-40);
    }

    public void openLevel3()
    {
        removeChoiceUI();
        Level3.SetActive(true);
        player.transform.position = level3spawnpoint.transform.position;
        mainCamera.transform.position = level3spawnpoint.transform.position + new Vector3(0,0,-40);
    }
    public void openLevel4()
    {
        removeChoiceUI();
        Level4.SetActive(true);
        player.transform.position = level4spawnpoint.transform.position;
        mainCamera.transform.position = level4spawnpoint.transform.position + new Vector3(0,0,-40);
    }
    public void openLevel5()
    {
        removeChoiceUI();
        Level5.SetActive(true);
        player.transform.position = level5spawnpoint.transform.position;
        mainCamera.transform.position = level5spawnpoint.transform.position + new Vector3(0,0,-40);
    }
    public void openLevel6()
    {
        removeChoiceUI();
        Level6.SetActive(true);
        player.transform.position = level6spawnpoint.transform.position;
        mainCamera.transform.position = level6spawnpoint.transform.position + new Vector3(0,0,-40);
    }
    public void openChoice1()
    {
        choice1UI.SetActive(true);
        Cursor.visible = true;
    }

    public void openChoice2()
    {
        choice2UI.SetActive(true);
        Cursor.visible = true;
        // Only choice 2 schedules stopAnimation, which disables transitionAnim half a second after
        // the panel appears.
        Invoke("stopAnimation",0.5f);
    }

    public void openChoice3()
    {
        choice3UI.SetActive(true);
        Cursor.visible = true;
    }
    public void openChoice4()
    {
        choice4UI.SetActive(true);
        Cursor.visible = true;
    }
    public void openChoice5()
    {
        choice5UI.SetActive(true);
        Cursor.visible = true;
    }

    public void openChoice6()
    {
        choice6UI.SetActive(true);
        Cursor.visible = true;
    }

    /// <summary>
    /// Hides all six panels, whichever was open, and hides the cursor again for play.
    /// </summary>
    public void removeChoiceUI()
    {
        choice1UI.SetActive(false);
        choice2UI.SetActive(false);
        choice3UI.SetActive(false);
        choice4UI.SetActive(false);
        choice5UI.SetActive(false);
        choice6UI.SetActive(false);
        Cursor.visible = false;
    }

    /// <summary>
    /// Swaps the sprite on this object's own SpriteRenderer, so one must sit on the same
    /// GameObject.
    /// </summary>
    public void setBlackStripes()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = stripePlayer;
    }
     public void setWhiteCircle()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = circlePlayer;
    }
    /// <summary>
    /// Each call moves Score one step toward the next threshold checked in Update.
    /// </summary>
    public void addScore()
    {
        Score += 1;
    }

    private void stopAnimation()
    {
        transitionAnim.enabled = false;
    }
     

}
