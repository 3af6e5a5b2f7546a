/*
 * Starts the game on the first click, logging a screen view when analytics exists, and quits on
 * Escape.
 */
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour {

		private bool gameStart;
		public AudioClip buttonSound;

		void Update () 
		{
				// `gameStart` blocks repeat clicks during the 0.2-second delay before the load.
				if (!gameStart && Input.GetMouseButtonDown (0)) 
				{
						audio.PlayOneShot (buttonSound);
						gameStart = true;
						StartCoroutine (GameStart ());
				}
				if (Input.GetKey (KeyCode.Escape))
				{
						Application.Quit ();
				}
		}

	IEnumerator GameStart ()
	{
		
		if (GoogleAnalytics.instance)
		{ 
			GoogleAnalytics.instance.LogScreen("Main Menu");
		}
		
		yield return new WaitForSeconds (0.2f);
		Application.LoadLevel ("Game");
	}
}
