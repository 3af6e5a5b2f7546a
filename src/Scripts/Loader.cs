using UnityEngine;

public class Loader : MonoBehaviour {


	// Use this for initialization
	void Start () 
	{
		// Entry scene that hands straight off to the "Menu" scene.
		Application.LoadLevel ("Menu");
	}
}
