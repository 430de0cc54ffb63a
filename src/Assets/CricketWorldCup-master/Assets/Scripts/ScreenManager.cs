using UnityEngine;
using UnityEngine.SceneManagement;

//Loads the scenes of the game and keeps what the menus show once per session
public class ScreenManager : MonoBehaviour
{
	public static ScreenManager sm;
	public static int splashImageIndex;
	public bool hasShwonUpdatePopUp;

	void Awake ()
	{
		if (sm == null) {
			sm = this;
			DontDestroyOnLoad (this);
		} else if (sm != this) {
			Destroy (this);
		}
	}

	public void LoadGameScene (string scene)
	{
		Debug.Log ("ScreenManager: LoadGameScene " + scene);
		SceneManager.LoadScene (scene);
	}
}
