/*
 * Menu button handlers. One loads the scene at build index 1, replacing the current scene, and the
 * other quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public void StartClick()
    {
        SceneManager.LoadScene(1, LoadSceneMode.Single);
    }

    public void ExitClick()
    {
        Application.Quit();
    }
}
