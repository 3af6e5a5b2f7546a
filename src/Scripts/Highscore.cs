/*
 * Shows the saved high score in this GUIText, or zero if none is stored.
 */
using UnityEngine;

public class Highscore : MonoBehaviour {
	
	private int highscore;


	void Awake () 
	{
		highscore = PlayerPrefs.GetInt ("Highscore");
		guiText.text = highscore.ToString();
	}
	
}
