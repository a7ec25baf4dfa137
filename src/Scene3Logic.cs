using System.Xml.Serialization;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Clicking this object sets sceneToLoad to 1, so ButtonClick.LoadScene goes to sceneID2.
/// </summary>
public class Scene3Logic : MonoBehaviour {

    /// <summary>
    /// Static, so the value stays set through later scene loads until something resets it.
    /// </summary>
    public static int sceneToLoad;
	// Use this for initialization
	void Start () 
	{

    }
	// Update is called once per frame
	void Update () 
	{

    }

	public void OnMouseUp()
	{
        sceneToLoad = 1;
    }
}
