using UnityEngine;

/// <summary>
/// Plays the "New Animation2" state on this object's Animator; the Animator is fetched again every
/// frame.
/// </summary>
public class Anim : MonoBehaviour
{
    public Animator anim;

    public GameObject _button;
    public GameObject Speech;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        anim = GetComponent<Animator>();

        anim.Play("New Animation2");

    }
}
