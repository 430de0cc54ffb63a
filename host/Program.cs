using UnityEngine;

namespace Host
{
	// The start: plays the host's part, as Unity's player would, from the first scene.
	public static class Program
	{
		public static int Main(string[] args)
		{
			Scenes.Register();
			Application.LoadLevel(0);
			int frames = Engine.Run(3000, () => Engine.LoadedScene == "MainMenu");
			Engine.Step();
			Debug.Log("Host: scene " + Engine.LoadedScene + " after " + frames + " frames");
			return Engine.LoadedScene == "MainMenu" ? 0 : 1;
		}
	}
}
