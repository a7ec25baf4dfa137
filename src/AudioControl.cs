using UnityEngine;

/// <summary>
/// Survives scene loads so background music keeps playing across scenes.
/// </summary>
public class AudioControl : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StopMusic()
    {
        // Requires an AudioSource on the same GameObject.
        gameObject.GetComponent<AudioSource>().Stop();
    }
}
