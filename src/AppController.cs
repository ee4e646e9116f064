using UnityEngine;

/// <summary>
/// Has no behaviour; the component only attaches to a scene object.
/// </summary>
public class AppController : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
