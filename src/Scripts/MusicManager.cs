/*
 * Keeps this object alive across scene loads and mutes the listener if the saved Volume is False.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	private string volumeSetting;

	void Awake () 
	{
		volumeSetting = PlayerPrefs.GetString ("Volume");

		if (volumeSetting == "False")
		{
			AudioListener.volume = 0;
		}

		DontDestroyOnLoad(gameObject);
	}
}
