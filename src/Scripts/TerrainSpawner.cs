/*
 * Lays out terrain chunks ahead of the camera, starting at `startSpawnPosition`. Whenever the
 * camera comes within 24 units of the next spawn x, one weighted random prefab is placed there at
 * `spawnYPos`, and the spawn x moves 30 units on.
 */
using UnityEngine;

public class TerrainSpawner : MonoBehaviour {
	
	public float startSpawnPosition = 30f;
	public GameObject ter_easy_1; //prefab to spawn
	public GameObject ter_easy_2;
	public GameObject ter_med_1;
	public GameObject ter_med_2;
	public GameObject ter_med_3;
	public GameObject ter_med_4;
	public GameObject ter_hard_1;
	public GameObject ter_hard_2;
	public float spawnYPos;
	private int randomChoice;
	/// <summary>
	/// The x position where the next chunk goes, advanced by 30 after each spawn.
	/// </summary>
	private float lastPosition;
	private bool readyToSpawn = true;
	private GameObject cam;
	
	// Use this for initialization
	void Start () 
	{if (GoogleAnalytics.instance)
		{ 
			GoogleAnalytics.instance.LogScreen("Main Menu");
		}
		
		lastPosition = startSpawnPosition;
		cam = GameObject.Find("Main Camera");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Spawns at most one chunk per frame. For example, with `lastPosition` at 30, the first
		// spawn happens when the camera reaches x 6.
		if (cam.transform.position.x >= lastPosition - 24 && readyToSpawn)
		{
		readyToSpawn = false;
		// The integer overload of `Random.Range` excludes its maximum, so `rand` is 1 to 18: easy
		// chunks take 8 of the 18 values, medium 8 and hard 2.
		randomChoice = Random.Range(1,19);
		spawnTerrain(randomChoice);
		}
	}
	
	void spawnTerrain(int rand)
	{
		if (rand >= 1 && rand <= 4)
		{
			Instantiate(ter_easy_1, new Vector3(lastPosition,spawnYPos,0), Quaternion.Euler(0,0,0));
			lastPosition += 30;
		}
		else if (rand >= 5 && rand <= 8) 
		{
			
			Instantiate(ter_easy_2, new Vector3(lastPosition,spawnYPos,0), Quaternion.Euler(0,0,0));
			lastPosition += 30;
		}
		else if (rand >= 9 && rand <= 10) 
		{
			
			Instantiate(ter_med_1, new Vector3(lastPosition,spawnYPos,0), Quaternion.Euler(0,0,0));
			lastPosition += 30;
		}
		
		else if (rand >= 11 && rand <= 12) 
		{
			Instantiate(ter_med_2, new Vector3(lastPosition,spawnYPos,0), Quaternion.Euler(0,0,0));
			lastPosition += 30;
		}
		
		else if (rand >= 13 && rand <= 14) 
		{
			Instantiate(ter_med_3, new Vector3(lastPosition,spawnYPos,0), Quaternion.Euler(0,0,0));
			lastPosition += 30;
		}
		
		else if (rand >= 15 && rand <= 16) 
		{
			Instantiate(ter_med_4, new Vector3(lastPosition,spawnYPos,0), Quaternion.Euler(0,0,0));
			lastPosition += 30;
		}
		
		else if (rand == 17) 
		{
			Instantiate(ter_hard_1, new Vector3(lastPosition,spawnYPos,0), Quaternion.Euler(0,0,0));
			lastPosition += 30;
		}
		
		else if (rand == 18) 
		{
			Instantiate(ter_hard_2, new Vector3(lastPosition,spawnYPos,0), Quaternion.Euler(0,0,0));
			lastPosition += 30;
		}
		
		
		// `readyToSpawn` is set back before `Update` checks again, so it never holds back a later
		// spawn.
		readyToSpawn = true;
	}
	
}
