using UnityEngine;

public class CameraSetup : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps the device screen awake during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		float screenWidth = 1920;
		float screenHeight = 1080;
		int PPU = 100; //pixels per unit

		float desiredRatio = screenWidth / screenHeight;
		float currentRatio = (float)Screen.width / Screen.height;

		if(currentRatio >= desiredRatio)
		{
			//the view is basically the same or "taller" as wide as needed 
			Camera.main.orthographicSize = screenHeight / 2.0f / PPU;
		}
		else
		{ 
			//the view is "wider"
			float differenceInSize = desiredRatio / currentRatio;
			// On a 4:3 screen, 1.778 / 1.333 ≈ 1.33, so size ≈ 5.4 × 1.33 = 7.2, keeping the
			// 19.2-unit width visible.
			Camera.main.orthographicSize = (screenHeight / 2.0f / PPU)*differenceInSize;
		}
	}
}
