using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		// the splash's dialog, where the session manager's log-in shows its errors (NkSessionMgr.ErrorHandler)
		static void MultiplayerObjects()
		{
			new GameObject("ModalPanel").AddComponent<ModalPanel>();
		}
	}
}
