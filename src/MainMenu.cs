/*
 * Handles the main menu buttons. Start frees and shows the cursor so the buttons can be clicked.
 * Each button either quits or loads a scene by name, and that scene must be in the build's scene
 * list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    public void QuitGameButton()
    {
        Application.Quit();
    }

    public void StartGameButton()
    {
        SceneManager.LoadScene("Mode Select");

    }

    public void FPSButton()
    {
        SceneManager.LoadScene("GameFirstPerson");
    }
    public void TPSButton()
    {
        SceneManager.LoadScene("GameThirdPerson");
    }

}
