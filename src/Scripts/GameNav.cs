/*
 * Handles the in-game buttons and the volume preference. `Awake` applies the stored Volume string
 * to the icon and the AudioListener. `Update` checks each left click against the back, volume and
 * pause colliders, then toggles state or returns to the menu.
 */
using UnityEngine;
using System.Collections;

public class GameNav : MonoBehaviour {

		public GameObject back;
		public GameObject volume;
		public GameObject pause;
		public Sprite volumeOn;
		public Sprite volumeOff;
		public SpriteRenderer spriteRendererVolume;
		public AudioClip buttonSound;

		private bool isPaused;

	void Awake () 
	{
				// Any stored value other than True or False, including an unset key, is treated as
				// on and written back as True.
				string volumeSetting = PlayerPrefs.GetString ("Volume");
				
				if (volumeSetting == "True") 
				{
						spriteRendererVolume.sprite = volumeOn;
						AudioListener.volume = 1;
				} 
				else if (volumeSetting == "False") 
				{
						spriteRendererVolume.sprite = volumeOff;
						AudioListener.volume = 0;
				} 
				else 
				{
						PlayerPrefs.SetString ("Volume", "True");
						spriteRendererVolume.sprite = volumeOn;
						AudioListener.volume = 1;
				}
		}
	
	// Update is called once per frame
		void Update () 
		{
			if(Input.GetMouseButtonDown(0))
			{
				// Converts the click to world space and picks the collider under it, then compares
				// that collider's transform with each button's.
				Vector2 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				Collider2D coll = Physics2D.OverlapPoint(wp);
				if(coll)
				{
					if(coll.transform == back.transform)
					{
						audio.PlayOneShot(buttonSound);
						StartCoroutine(BackMenu());
					}
					else if (coll.transform == volume.transform)
					{
						// Only the unmute branch plays the click sound, after which the listener
						// volume is restored in the same frame.
						if(PlayerPrefs.GetString("Volume") == "True")
						{
							spriteRendererVolume.sprite = volumeOff;
							PlayerPrefs.SetString("Volume", "False");
							AudioListener.volume = 0;
						}
						else if(PlayerPrefs.GetString("Volume") == "False")
						{
							audio.PlayOneShot(buttonSound);
							spriteRendererVolume.sprite = volumeOn;
							PlayerPrefs.SetString("Volume", "True");
							AudioListener.volume = 1;
						}
					}
					else if (coll.transform == pause.transform)
					{
						// Pausing sets `timeScale` to zero, and clicks still register because
						// `Update` keeps running.
						if(isPaused)
						{
							audio.PlayOneShot(buttonSound);
							Time.timeScale = 1f;
							isPaused = false;
						}
						else if (!isPaused)
						{
							audio.PlayOneShot(buttonSound);
							Time.timeScale = 0f;
							isPaused = true;
						}
					}
				}
			}

			// Resets the time scale before leaving, so a paused game does not carry a zero
			// `timeScale` into the menu.
			if(Input.GetKey(KeyCode.Escape))
			{
				Time.timeScale = 1f;
				Application.LoadLevel("Menu");
			}
		}
		
		/// <summary>
		/// Resets `timeScale` first because `WaitForSeconds` uses scaled time and would never
		/// finish while the game is paused.
		/// </summary>
		IEnumerator BackMenu()
		{
					Time.timeScale = 1f;
					yield return new WaitForSeconds(0.2f);
					Application.LoadLevel ("Menu");
		}
}
