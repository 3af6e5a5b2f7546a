/*
 * Acts as a lethal trigger. When an object tagged Player enters it, it plays an explosion sound,
 * spawns a particle burst, destroys the player and sets `playerDead` on the Game Over component.
 */
using UnityEngine;

public class Collision : MonoBehaviour {

	public AudioClip explosion;

	private GameOver gameOver;
	private GameObject gameOverObject;

	void Awake () 
	{
		if(Application.loadedLevelName == "Game")
		{
			gameOverObject = GameObject.Find("Game Over");
			gameOver = gameOverObject.GetComponent<GameOver>();
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) 
	{
		if(other.gameObject.tag == "Player")
		{
			audio.PlayOneShot(explosion);
			ParticleEffectHelper.Instance.Explosion(other.transform.position);
			Destroy(other.gameObject);
			gameOver.playerDead = true;
		}
	}
}
