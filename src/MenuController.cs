using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Both scene names must be in the build's scene list for LoadScene to find them.
    /// </summary>
    public void startGame()
    {
        SceneManager.LoadScene("bumbo_proto3");
    }

    public void menuScreen()
    {
        SceneManager.LoadScene("titlescreen");
    }

    public void quitGame()
    {
        // Application.Quit does nothing in the editor.
        Application.Quit();
    }

}
