/*
 * Swaps the sprite to status[1] while the pointer is over the object and back to status[0] when it
 * leaves, showing infoText in the shared info label; status needs at least two entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnHovered : MonoBehaviour {

	public Sprite[] status;
	public string infoText;
	public bool onHovered;
	public Text info;

	// Use this for initialization
	void Start () { }

	// Update is called once per frame
	void Update () { }

	public void OnMouseOver()
	{
		int time = gameObject.GetComponent<ClickObject>().time;
		info.text = infoText;
		
		onHovered = true;
		gameObject.GetComponent<SpriteRenderer>().sprite = status[1];
	}

	public void OnMouseExit()
	{
		info.text = "";
		onHovered = false;
		gameObject.GetComponent<SpriteRenderer>().sprite = status[0];
	}
}
