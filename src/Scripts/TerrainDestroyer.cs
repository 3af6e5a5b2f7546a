using UnityEngine;

public class TerrainDestroyer : MonoBehaviour {

	private GameObject cam;
	
	// Use this for initialization
	void Start () 
	{
		cam = GameObject.Find("Main Camera");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Removed once 64 units behind the camera.
		if (transform.position.x < cam.transform.position.x - 64)
		{
			Destroy(gameObject);
		}

	}
}
