using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows speechText[index] every frame; index must be within the array bounds.
/// </summary>
public class TextController : MonoBehaviour {

    public Text speech;
    public string[] speechText;
    public int index;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        speech.text = speechText[index];
    }
}
