using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	// The start: plays the host's part, as Unity's player would, from the first scene.
	// Each argument names a button (its object's name or its label) to press in turn once the game waits.
	// --autoplay lets the game's own simulation play each innings (AutoPlayScreen's hook) and prints the result.
	public static class Program
	{
		public static int Main(string[] args)
		{
			Scenes.Register();
			Scenes.AutoPlay = args.Contains("--autoplay");
			Application.LoadLevel(0);
			int frames = Engine.Run(3000, () => Engine.LoadedScene == "MainMenu");
			Engine.Run(300);
			foreach (var name in args.Where(a => a != "--autoplay"))
			{
				var b = Object.FindObjectsOfType<Button>().FirstOrDefault(x => x.name == name || x.GetComponentInChildren<Text>()?.text == name);
				Debug.Log("Host: " + (b == null ? "no button " : "press ") + name);
				if (b != null) EventSystem.current?.SetSelectedGameObject(b.gameObject);
				try { b?.onClick.Invoke(); } catch (System.Exception e) { Debug.LogException(e); }
				Engine.Run(300);
			}
			if (Scenes.AutoPlay && Engine.Run(5000, () => MatchSummary.ms && MatchSummary.ms.screenPanel.activeSelf) >= 0 && MatchSummary.ms)
				Debug.Log("Host: " + MatchSummary.ms.upperMessage.text + ": " + MatchSummary.ms.matchSummary.text);
			Debug.Log("Host: scene " + Engine.LoadedScene + " after " + frames + " frames");
			return Engine.LoadedScene == "Splash" ? 1 : 0;
		}
	}
}
