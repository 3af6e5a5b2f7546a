/*
 * Ends a run once another component sets `playerDead`. It stops the camera, saves a new high score
 * to PlayerPrefs if the run beat it, and reloads the Game scene after half a second.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {
	
	public bool playerDead;

	private CameraVelocity cameraVelocity;
	private GameObject cam;
	private bool newGame = false;
	private GameObject guiScore;
	private Score score;
	private int playerScore;
	

	void Awake () 
	{
		cam = GameObject.Find("Main Camera");
		cameraVelocity = cam.GetComponent<CameraVelocity>();	
		
		guiScore = GameObject.Find ("gui_score");
		score = guiScore.GetComponent<Score>();
	}

	void Update () 
	{
		if (playerDead)
		{
			cameraVelocity.speed = 0;
			
			// `newGame` latches, so the reload and the high-score check run once per death, while
			// the camera speed is zeroed every frame.
			if (!newGame)
			{
				newGame = true;
				StartCoroutine(GameStart());
				playerScore = score.score;
				Highscore(playerScore);
			}
		}
		
	}
	void Highscore (int playerScore)
	{
		if (playerScore > PlayerPrefs.GetInt("Highscore")) 
		{
			PlayerPrefs.SetInt("Highscore", playerScore);
		}
	}

	IEnumerator GameStart()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Game");
	}
}
