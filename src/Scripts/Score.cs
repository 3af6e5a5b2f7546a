/*
 * Counts score as two points per second of play time. Each frame it copies GameOver's `playerDead`
 * flag and stops advancing the shown value once that flag is set.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	
	private float playerScore;
	public int score;

	private GameObject gameOverObject;
	private GameOver gameOver;
	private bool playerDead;


	void Awake () 
	{
		gameOverObject = GameObject.Find("Game Over");
		gameOver = gameOverObject.GetComponent<GameOver>();
	}


	// Update is called once per frame
	void Update () 
	{
		playerDead = gameOver.playerDead;
		if (!playerDead)
		{
			playerScore += Time.deltaTime;
			// For example, 3.7 seconds of play gives 7.4, which truncates to a score of 7.
			score = (int)(playerScore * 2);
			
			guiText.text = score.ToString();
		}
	}
	


}
