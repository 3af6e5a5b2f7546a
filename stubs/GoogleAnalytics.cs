// Stand-in for the Google Analytics plugin: nothing is sent, a logged screen is printed.
public class GoogleAnalytics : UnityEngine.MonoBehaviour {

	public static GoogleAnalytics instance;

	void Awake () => instance = this;

	public void LogScreen (string title) => System.Console.WriteLine ("screen " + title);
}
