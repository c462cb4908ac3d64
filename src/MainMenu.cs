/*
 * Menu button handlers that quit the application or load the scene named "Game".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void ExitButton()
    {
        Application.Quit();

        Debug.Log("Exit Game Sadge");
    }

    public void StartGame()
    {
        // Loading by name needs a scene called "Game" in the build settings.
        SceneManager.LoadScene("Game");
    }
}
