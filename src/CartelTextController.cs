using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UpdateText and EmptyText throw if called before Start has fetched the component.
/// </summary>
public class CartelTextController : MonoBehaviour
{
	private Text textComponent;

	// Use this for initialization
	void Start ()
	{
		textComponent = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void UpdateText()
	{
		// Always writes the fixed placeholder.
		textComponent.text = "Hello";
	}

	public void EmptyText ()
	{
		textComponent.text = " ";
	}
}
