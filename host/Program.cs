using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	// The start: plays the host's part, as Unity's player would, from the first scene.
	// Each argument names a button (its object's name or its label) to press in turn once the game waits.
	// --autoplay then plays the match as a player who asks for auto-play at each ball (AutoPlay) and prints the result.
	public static class Program
	{
		public static int Main(string[] args)
		{
			Scenes.Register();
			Application.LoadLevel(0);
			int frames = Engine.Run(3000, () => { System.Threading.Thread.Sleep(1); return Engine.LoadedScene == "MainMenu"; });	// paced: the splash waits on a real request
			Engine.Run(300);
			foreach (var name in args.Where(a => a != "--autoplay"))
			{
				Debug.Log("Host: " + (Press(name) ? "press " : "no button ") + name);
				Engine.Run(300);
			}
			if (args.Contains("--autoplay") && AutoPlay(100000) && MatchSummary.ms)
				Debug.Log("Host: " + MatchSummary.ms.upperMessage.text + ": " + MatchSummary.ms.matchSummary.text);
			Debug.Log("Host: scene " + Engine.LoadedScene + " after " + frames + " frames");
			return Engine.LoadedScene == "Splash" ? 1 : 0;
		}

		// a tap on the shown button of that name or label: selected, as Unity's input does, then its listeners run
		public static bool Press(string name) => Press(Object.FindObjectsOfType<Button>().FirstOrDefault(x => x.name == name || x.GetComponentInChildren<Text>()?.text == name));
		static bool Press(Button b)
		{
			if (b == null) return false;
			EventSystem.current?.SetSelectedGameObject(b.gameObject);
			try { b.onClick.Invoke(); } catch (System.Exception e) { Debug.LogException(e); }
			return true;
		}

		// The player who auto-plays the match, frame by frame until its result shows (or until the given check holds): he calls the
		// toss and takes the first choice offered, goes on from each screen by its button (on the squad after a wicket, the next
		// batsman not out; on the bowler's card, the bowler that the game's bowling order names for the over, else the next that
		// takes), and when the match waits for a ball he asks the pause menu for auto-play (the rest of the day), watches the video
		// and plays that ball (bowling it by its dial and meter). False when the game has no video ready for it (its alert says so).
		public static bool AutoPlay(int frames, System.Func<bool> until = null)
		{
			bool noVideo = false;
			int row = 0;
			Engine.Run(frames, () =>
			{
				bool inGameScene = Engine.LoadedScene == "GameSceneG";
				if (until?.Invoke() ?? inGameScene && MatchSummary.ms.screenPanel.activeSelf) return true;
				if (!inGameScene || MatchSummary.ms.screenPanel.activeSelf) return !inGameScene;
				var modal = ModalPanel.Instance();
				if (modal.modalPanelObject.activeSelf && (noVideo = modal.questionText.text.StartsWith("Sorry, no video")))
				{
					Debug.Log("Host: no video ready to auto-play: " + modal.questionText.text.Replace("\n", " "));
					return true;
				}
				var shown = Object.FindObjectsOfType<Button>();
				bool Tap(params string[] names)
				{
					var n = names.FirstOrDefault(x => Press(shown.FirstOrDefault(b => b.name == x)));
					if (n != null) Debug.Log("Host: press " + n);
					return n != null;
				}
				var a = CutSceneManager.csm.activeCutScene;
				var inn = Match.mmd.currentInnings;
				if (a == BowlerSelectionCutScene.instance && !modal.modalPanelObject.activeSelf)
				{
					var order = inn.bowlingTeam.bowlers[Match.mmd.gameMode.bowlingSequence.getBowlerIndex(inn.overManager.currentOver.overNo)];
					var rows = BowlerSelectionCard.bosc.playerSCItem.Where(r => r.player != null).OrderBy(r => r.player != order).ToArray();
					Press(rows[row++ % rows.Length].GetComponent<Button>());
					Tap("Next");
					return false;
				}
				row = 0;
				var t = inn?.battingTeam;
				if (a == BatSelectionCutscene.instance && (t.currentBatsman == null || t.runner == null))	// after a wicket: the next not out
					Press(PlayerAssign.instance.pal.First(r => !r.p.isOut && r.p != t.currentBatsman && r.p != t.runner).GetComponentInChildren<Button>());
				if (modal.modalPanelObject.activeSelf) Tap("yesButton");
				else if (PauseMenu.pm.pausePanel.activeSelf)
				{
					if (Tap("autoPlayBtn")) return false;
					Debug.Log("Host: the pause menu offers no auto-play in this match (" + Match.mmd.gameMode.name + ")");
					return true;
				}
				else if (!Tap("Heads", "Bat", "Bowl", "nextButton", "resmueNowBtn", "autoPlayDayButton")
					&& !(a == BatSelectionCutscene.instance && Tap("SquadNext")) && !((a is BattingScoreCardCutScene || a is BowlingScorecardCutScene) && Tap("ScoreCardNext"))
					&& a == null && inn?.inningStates == "bowlerWaiting_1")
					Tap(!inn.testSimulate ? "Pause" : !inn.isAIBowling && inn.executedStartBowling ? "SpinSwing" : "");
				return false;
			});
			return !noVideo && MatchSummary.ms && MatchSummary.ms.screenPanel.activeSelf;
		}
	}
}
