using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public int _sceneID;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Loads the scene by its build index set in the Inspector.
    /// </summary>
    public void loadScene()
    {
        SceneManager.LoadScene(_sceneID);
    }
}
