/*
 * A debug level switcher exposed through a static Instance. Function keys load the next, current
 * or previous scene, force a level pass or open level selection, and its public methods send scene
 * loads through the game's scene loader.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameFreamwork;
using Demo.Levels;

public class LevelDeubg : MonoBehaviour
{
    public static LevelDeubg Instance;
    /// <summary>
    /// Starts at the active scene's build index and is moved by next and previous loads.
    /// </summary>
    public int SceneIndex { set; get; }

    private void Awake()
    {
        Instance = this;
        SceneIndex = SceneManager.GetActiveScene().buildIndex;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {
            NextScene();
        }
        if (Input.GetKeyDown(KeyCode.F2))
        {
            ReloadScene();
        }
        if (Input.GetKeyDown(KeyCode.F3))
        {
            Lastscene();
        }
        if (Input.GetKeyDown(KeyCode.F4))
        {
            LevelManager.Instance.holeController.HideHole();
            LevelManager.Instance.Pass();
        }
        if (Input.GetKeyDown(KeyCode.F5))
        {
            LevelManager.Instance.SetSeletctLevelView();
        }
    }

    public void ExitGmae()
    {
        print("退出游戏");
        Application.Quit();
    }

    public void ReloadScene()
    {
        // Reloads by scene name with an empty transition argument and leaves SceneIndex unchanged.
        GameManager.Instance.sceneLoader.LoadScene("", SceneManager.GetActiveScene().name);
    }

    public void NextScene()
    {
        // Pre-increment: from index 3 this loads scene 4 and stores 4.
        GameManager.Instance.sceneLoader.LoadScene("UITransition_2",null, ++SceneIndex);
        System.GC.Collect();
    }

    public void Lastscene()
    {
        // Stops at index 0, so pressing F3 on the first scene does nothing.
        if (SceneIndex > 0) GameManager.Instance.sceneLoader.LoadScene(--SceneIndex);
    }

    public void SelectScene(int sceneIndex)
    {
        // SceneIndex is not updated here, so later next and previous steps start from the old
        // index.
        GameManager.Instance.sceneLoader.LoadScene("UITransition_2", null, sceneIndex);
        System.GC.Collect();
    }
}
