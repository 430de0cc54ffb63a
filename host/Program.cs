using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	// The start: plays the host's part, as Unity's player would, from the first scene.
	// Each argument names a button (its object's name or its label) to press in turn once the game waits.
	public static class Program
	{
		public static int Main(string[] args)
		{
			Scenes.Register();
			Application.LoadLevel(0);
			int frames = Engine.Run(3000, () => Engine.LoadedScene == "MainMenu");
			Engine.Run(300);
			foreach (var name in args)
			{
				var b = Object.FindObjectsOfType<Button>().FirstOrDefault(x => x.name == name || x.GetComponentInChildren<Text>()?.text == name);
				Debug.Log("Host: " + (b == null ? "no button " : "press ") + name);
				try { b?.onClick.Invoke(); } catch (System.Exception e) { Debug.LogException(e); }
				Engine.Run(300);
			}
			Debug.Log("Host: scene " + Engine.LoadedScene + " after " + frames + " frames");
			return Engine.LoadedScene == "Splash" ? 1 : 0;
		}
	}
}
