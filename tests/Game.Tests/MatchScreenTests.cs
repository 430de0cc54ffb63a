using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// The screens that show and tell a match in the game scene: cut scenes, score cards, pause, replay, cameras, commentary.
	public class MatchScreenTests
	{
		public MatchScreenTests() => StartTests.NewPlayer();

		static void Play(bool autoPlay, params string[] buttons) => MatchTests.Load(autoPlay, true, buttons);

		// the innings' opening cut scenes (squad, walk-in, score card) skipped
		static void Skip()
		{
			CutSceneManager.csm.resetCutScenesAndManager(true);
			CutSceneManager.csm.scenesAvailableToShow = false;
		}

		// the player's tap on the waiting cut scene's button: the squad screen's next, the score card's next; on the wagon wheel, anywhere
		static bool Tap()
		{
			var a = CutSceneManager.csm.activeCutScene;
			var b = a == BatSelectionCutscene.instance ? "SquadNext" : a is BattingScoreCardCutScene || a is BowlingScorecardCutScene ? "ScoreCardNext" : null;
			if (b != null) GameObject.Find(b).GetComponent<Button>().onClick.Invoke();
			TapScreen(a == WagonWheelCutScene.instance);
			return true;
		}

		internal static void TapScreen(bool tap) => Input.touches = tap ? new[] { new Touch { phase = TouchPhase.Began } } : new Touch[0];

		// A ball as the delivery and fielding leave it for the umpire (no physics here), played to the next ball's start
		static void Bowl(int runs, bool bowled = false, Func<bool> until = null, float length = 10)
		{
			var inn = Match.mmd.currentInnings;
			inn.assignPositions();
			var bc = inn.overManager.getNewBall();
			bc.setBallChar(Vector3.zero, Vector3.forward * length, BallType.SPIN, 0, 25);
			if (runs < 4) bc.runScore = runs;
			bc.reachedBoundary = runs >= 4;
			bc.hasBounced = runs == 4;
			bc.isStruckByBat = runs > 0;
			if (bc.isWicket = bowled) { bc.outType = OUT_TYPE.BOLD; inn.battingTeam.currentBatsman.setOut(bc); }
			BallInformationHolder.ballInfo.ballchar = bc;
			inn.changeState_ballDelivered_BeginState();
			Engine.Run(600, until ?? (() => inn.inningStates == "beginState_0"));
		}

		// The score cards from the pause menu at the chase's end, each figure checked against the innings' balls as they were played.
		[Fact]
		public void TheScoreCardsShowTheInningsFiguresComputedFromItsBalls()
		{
			Play(false, "QuickMatch", "Next", "Play");
			MatchModeTests.PlayOut(n => new[] { 1, 4, 0, 6, 2 }[n % 5]);
			var inn = Match.mmd.currentInnings;
			Assert.Equal(1, inn.inningIndex);
			var balls = inn.overManager.overs.SelectMany(o => o.balls).ToList();
			string F(float v, string f, bool shown) => shown ? v.ToString(f) : "";
			PauseMenu.pm.pauseBtn();
			PauseMenu.pm.showBattingScreCardBtn();
			Assert.True(BattingScorecard.basc.isVisible && PauseMenu.pm.canvasGroup.alpha == 0);	// over the pause menu
			var bat = BattingScorecard.basc.odiPanel;
			for (int i = 0; i < 11; i++)
			{
				var row = bat.playerSCItem[i];
				var p = inn.battingTeam.rosterPlayers[i];
				var faced = balls.Where(b => b.batsman == p && !b.isWideBall).ToList();
				int runs = faced.Sum(b => b.getBatsmanScore());
				Assert.StartsWith(p.info.name, row.playerName.text);
				if (row.runs.text == "") Assert.Empty(faced);
				else Assert.Equal(new[] { "" + runs, "" + faced.Count, "" + faced.Count(b => b.isFour), "" + faced.Count(b => b.isSix), F(runs * 100f / faced.Count, "F0", faced.Count > 0) },
					new[] { row.runs.text, row.balls.text, row.fours.text, row.sixes.text, row.strikeRate.text });
				var how = p.deliveryWhichGotUOut;
				Assert.Equal(!p.isOut ? p.playerRole == "Batsman0" || p.playerRole == "Runner1" ? "Not Out" : "" : how.outType == OUT_TYPE.CATCH ? "c    " + how.fieldedBy.info.name : "run out", row.playerStatusText1.text);
			}
			int extras = balls.Sum(b => b.getScore()) - balls.Where(b => !b.isWideBall).Sum(b => b.getBatsmanScore());
			Assert.Equal("EXTRAS:   " + extras, bat.extrasText.text);
			Assert.Equal(inn.overManager.totalRuns - extras, bat.playerSCItem.Sum(r => r.runs.text == "" ? 0 : int.Parse(r.runs.text)));
			Assert.Equal("FOW:  " + string.Concat(balls.Where(b => b.isWicket).Select((b, k) => b.scoreTillThisDelivery + "/" + (k + 1) + "  ")), bat.fowText.text);
			Assert.StartsWith("TOTAL: " + balls.Sum(b => b.getScore()) + "/" + balls.Count(b => b.isWicket) + " (", bat.runsOverText.text);
			BattingScorecard.basc.nextButton();

			PauseMenu.pm.showBowlingScoreCardBtn();
			Assert.True(BowlingScoreCard.bosc.isVisible);
			var bowlers = inn.bowlingTeam.bowlers;
			Assert.Contains(bowlers, b => b == balls[0].bowler);
			for (int i = 0; i < bowlers.Length; i++)
			{
				var row = BowlingScoreCard.bosc.odiPanel.playerSCItem[i];
				var bowled = balls.Where(b => b.bowler == bowlers[i]).ToList();
				int valid = bowled.Count(b => !b.isWideBall && !b.isNoBall), given = bowled.Sum(b => b.getScore());
				var overs = inn.overManager.overs.Where(o => o.bowledBy == bowlers[i] && o.balls.Count > 0).ToList();
				Assert.Equal(valid < 6 ? new[] { "", "", "", "", "", "", "" } : new[] { "" + valid / 6, "" + overs.Count(o => o.getCountableDeliveries() == 6 && o.getScore() == 0), "" + given,
					"" + bowled.Count(b => b.isWicket && b.outType != OUT_TYPE.RUNOUT), "" + bowled.Count(b => b.isNoBall), "" + bowled.Count(b => b.isWideBall), F(given * 6f / valid, "F2", true) },
					new[] { row.overs.text, row.maidens.text, row.runs.text, row.wickets.text, row.nb.text, row.wd.text, row.er.text });
			}
			BowlingScoreCard.bosc.nextButton();
			Assert.False(BowlingScoreCard.bosc.isVisible);
			Assert.Equal(1, PauseMenu.pm.canvasGroup.alpha);
		}

		// Pause stops the clock and shows the innings; resume goes on; the auto-play screen offers ten overs for a video, none is ready so the
		// player is told and is back on the pause menu; a Test innings declared from the pause menu ends and the next one starts; quit goes
		// back to the main menu.
		[Fact]
		public void PauseResumeAutoPlayDeclareInATestAndQuitToTheMenu()
		{
			Play(false, "Test", "Next", "Play");
			Skip();
			var pm = PauseMenu.pm;
			var m = Match.mmd;
			var inn = m.currentInnings;
			Bowl(1);
			Bowl(4);
			MatchTests.Press("Pause");
			Assert.True(pm.pausePanel.activeSelf);
			Assert.Equal(0, Time.timeScale);
			Assert.Equal("INNINGS 1 - DAY 1 / SESSION 1", pm.status.text);
			Assert.Equal(new[] { "SCORE", "5/0", "OVER", "0.2" }, pm.miniScoreCards[0].table.texts.Take(2).SelectMany(r => r.texts.Take(2)).Select(t => t.text));
			float t0 = Time.time;
			Engine.Run(60);
			Assert.Equal(t0, Time.time);
			MatchTests.Press("resumeBtn");
			Assert.False(pm.pausePanel.activeSelf);
			Assert.True(Time.timeScale > 0);

			MatchTests.Press("Pause");
			MatchTests.Press("autoPlayBtn");
			Assert.True(AutoPlayScreen.instance.parentPanel.activeSelf && !pm.pausePanel.activeSelf);
			MatchTests.Press("autoPlay10Button");
			MatchTests.Press("yesButton");
			Engine.Run(2);
			Assert.Equal("Sorry, no video ad available.\nPlease try again later", ModalPanel.Instance().questionText.text);
			MatchTests.Press("yesButton");	// its OK
			Assert.True(pm.pausePanel.activeSelf && !AutoPlayScreen.instance.parentPanel.activeSelf);
			Assert.False(inn.testSimulate);

			MatchTests.Press("declareBtn");
			MatchTests.Press("yesButton");
			Assert.False(pm.pausePanel.activeSelf);
			Assert.True(inn.isComplete && inn.declaredInnings);
			Engine.Run(600, () => Tap() && m.currentInnings != inn);
			Assert.Equal(1, m.currentInnings.inningIndex);
			Assert.Same(inn.bowlingTeam, m.currentInnings.battingTeam);
			Assert.True(InningSummary.instance.screenPanel.activeSelf);

			MatchTests.Press("Pause");
			MatchTests.Press("mainMenuBtn");
			Engine.Run(60, () => Engine.LoadedScene == "MainMenu");
			Assert.Equal("MainMenu", Engine.LoadedScene);
			Assert.Null(GameManager.gm);
		}

		// With replays on in the settings, the ball's and the players' frames are recorded from the bowler's run (here the teams' walk-in);
		// after a four the umpire plays them back on the replay camera, each player's model where it was when the ball was where it is
		// shown; a tap skips to the end, the game-play camera comes back and play goes on.
		[Fact]
		public void TheLastBallsReplayPlaysItsRecordedFramesOnTheReplayCameraAndATapSkipsIt()
		{
			Play(false, "Settings", "Replay", "Back", "QuickMatch", "Next", "Play");
			var rm = RecordManager.Instance;
			var cm = CamManager.cm;
			var inn = Match.mmd.currentInnings;
			var ball = BallDeliverer.bd.ball;
			var rec = ball.GetComponent<RecordElement>();
			var men = new[] { inn.battingTeam.currentBatsman, inn.bowlingTeam.currentBowler }.Select(p => p.animator.GetComponent<RecordElement>()).ToList();
			Assert.All(men.Append(rec), e => Assert.Contains(e, rm.recordElements));
			rm.startRecording();
			for (int i = 0; i < 60; i++) { Tap(); ball.position = new Vector3(0, 1, i); Engine.Step(); }	// the squad's next: the teams walk in meanwhile
			Skip();
			Bowl(4, until: () => rm.isPlaying);
			Assert.False(rm.isRecording);
			Assert.Equal(Enumerable.Range(0, 60).Select(i => (float)i), rec.frames.Take(60).Select(f => f.position.z));
			Assert.True(rm.recordCam.activeSelf);
			Assert.False(cm.currentMainCamera.gameObject.activeSelf);
			var zs = new List<float>();
			for (int i = 0; i < 10; i++)
			{
				Engine.Step();
				float z = ball.position.z;
				zs.Add(z);
				foreach (var m in men) Assert.True((Vector3.Lerp(m.frames[(int)z].position, m.frames[(int)z + 1].position, z % 1) - m.transform.position).magnitude < 0.01f, m.transform.position + " at " + z);
			}
			Assert.True(rm.isPlaying);
			Assert.InRange(zs[0], 1, 40);
			Assert.Equal(zs.OrderBy(z => z), zs);
			Assert.True(zs[9] > zs[0]);
			Assert.All(men, m => Assert.NotEqual(m.frames[(int)zs[0]].position, m.frames[(int)zs[9]].position));	// they walked in meanwhile
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };	// the tap
			Engine.Step();
			Input.touches = new Touch[0];
			Assert.False(rm.isPlaying || rm.recordCam.activeSelf);
			Assert.True(cm.currentMainCamera.gameObject.activeSelf);
			Assert.Equal(rec.frames[^1].position, ball.position);
			Engine.Run(600, () => inn.inningStates == "beginState_0");
			Assert.Equal(4, inn.overManager.totalRuns);
		}

		// The umpire's call queues the commentator's line for the ball (a single, a double, a dot after a hit), each played in turn
		// when the last one ends; the crowd swells while the ball is hit away and quiets for the next ball.
		[Fact]
		public void CommentaryPlaysALineForEachOutcomeInTurnAndTheCrowdFollowsThePlay()
		{
			Play(false, "QuickMatch", "Next", "Play");
			Skip();
			var src = CommentryAudio.ca.umpireAudioSource;
			var csp = CommentrySoundPack.csp;
			var crowd = CrowdSoundModulator.csm;
			var heard = new List<AudioClip>();
			var at = new List<float>();
			bool Hear() { if (src.isPlaying && (heard.Count == 0 || heard[^1] != src.clip)) { heard.Add(src.clip); at.Add(Time.time); } return Match.mmd.currentInnings.inningStates == "beginState_0"; }
			Bowl(0, until: Hear);
			Assert.Empty(heard);
			Bowl(1, until: Hear);
			Bowl(2, until: Hear);
			Bowl(0, until: Hear);
			Engine.Run(300, () => Hear() && !src.isPlaying);
			Assert.Contains(heard[0], csp.BattingSingle);
			Assert.Contains(heard[1], csp.BattingDouble);
			Assert.Contains(heard[^1], csp.BattingLooseHitNoRuns);
			Assert.InRange(heard.Count, 3, 4);
			Assert.All(at.Skip(1).Zip(at, (b, a) => b - a), d => Assert.InRange(d, 1.5f, 1.6f));	// each line after the last

			float quiet = crowd.foreGroundSound.volume + crowd.bgSound.volume;
			Skip();
			Match.mmd.currentInnings.changeState_fromTo_ballHittedTravelling();	// the batsman hits it away
			Engine.Run(30);
			Assert.Equal((0.1f, 0.7f), (crowd.bgSound.volume, crowd.foreGroundSound.volume));
			Bowl(1);
			Engine.Run(60);
			Assert.Equal(quiet, crowd.foreGroundSound.volume + crowd.bgSound.volume, 2);
		}

		// The cut scenes that the innings and the umpire queue, in turn, each on its own camera, each ending (the squad screen and the
		// score card by the player's button, the others by themselves), then play goes on: the innings' opening; after a wicket the squad
		// screen, the batsman walking off and the next one walking in; at the second over the first one's Hawk-Eye; a batsman's fifty.
		[Fact]
		public void TheCutScenesThatTheInningsAndTheUmpireQueuePlayInTurnOnTheirCamerasAndPlayResumes()
		{
			Play(false, "QuickMatch", "Next", "Play");
			var csm = CutSceneManager.csm;
			var cm = CamManager.cm;
			var inn = Match.mmd.currentInnings;
			var team = inn.battingTeam;
			var shown = new List<(CutScene, bool)>();
			bool playerTaps = false;
			Func<bool> On(Func<bool> until = null) => () =>
			{
				var a = csm.activeCutScene;
				if (a != null && (shown.Count == 0 || shown[^1].Item1 != a)) shown.Add((a, cm.cutSceneCam?.activeSelf == true && !cm.currentMainCamera.gameObject.activeSelf));
				if (a == BatSelectionCutscene.instance && team.currentBatsman == null) team.assignBatsmanRole(team.getNextAvailableBatsman());	// the player's pick
				if (playerTaps) Tap();
				return (until ?? (() => inn.inningStates == "bowlerRuning_2"))();
			};
			Assert.Equal(30, Engine.Run(30, On(() => csm.activeCutScene != BatSelectionCutscene.instance)));	// the squad screen waits
			playerTaps = true;
			Engine.Run(900, On());
			Assert.Equal(new (CutScene, bool)[] { (BatSelectionCutscene.instance, true), (TeamWalkinCutScene.instance, true), (BattingScoreCardCutScene.instance, false),
				(CurrentBatsmanStatsCutScene.instance, true), (CurrentBolwerStatsCutScene.instance, true) }, shown);
			Assert.Equal("bowlerRuning_2", inn.inningStates);
			Assert.Same(cm.gamePlayCam.GetComponent<Camera>(), cm.currentMainCamera);
			Assert.True(cm.currentMainCamera.gameObject.activeSelf);
			Assert.False(cm.cutSceneCam.activeSelf);

			shown.Clear();
			var first = team.currentBatsman;
			Bowl(0, true, On());
			Assert.Equal(new (CutScene, bool)[] { (BatSelectionCutscene.instance, true), (WalkoutBatsmanCutScene.instance, true), (WalkinBatsmanCutScene.instance, true),
				(CurrentBatsmanStatsCutScene.instance, true) }, shown);
			Assert.Equal("SELECT NEXT PLAYER TO BAT", BatSelectionCutscene.instance.instruction.text);
			Assert.True(first.isOut);
			var next = team.currentBatsman;
			Assert.Same(next, team.justCameToPitch);
			shown.Clear();
			foreach (int r in new[] { 6, 6, 6, 6, 6, 1, 6, 6, 6, 6 }) Bowl(r, false, On());
			Assert.Equal(54, next.runsScored);
			// besides the batsman's stats between balls: the first over's Hawk-Eye and wagon wheel, the score card and the bowler at the second, the fifty
			Assert.Equal(new CutScene[] { HawkEyeCutScene.instance, WagonWheelCutScene.instance, BattingScoreCardCutScene.instance, CurrentBolwerStatsCutScene.instance, CurrentBatsman50Or100.instance },
				shown.Select(s => s.Item1).Where(c => c != CurrentBatsmanStatsCutScene.instance));
			Assert.True(next.hasCelebrated50);
			Assert.Equal("bowlerRuning_2", inn.inningStates);
			Assert.True(cm.currentMainCamera.gameObject.activeSelf);
		}

		// At the second over, queued behind the Hawk-Eye, the first over's wagon wheel shows on its camera a line (that ball's path, to
		// the batting wicket) for each ball struck by the bat, stays until the player taps, and play goes on with the game's canvas.
		[Fact]
		public void TheWagonWheelShowsALineForEachBallStruckInTheOverJustBowledAndPlayResumes()
		{
			UnityEngine.Random.InitState(1);	// the AI bowler's balls in between take no wicket
			Play(false, "QuickMatch", "Next", "Play");
			Skip();
			var ww = WagonWheelCutScene.instance;
			var inn = Match.mmd.currentInnings;
			var last = new BallChar();	// the deliverer's last ball, as a delivery leaves it
			last.setBallChar(Vector3.zero, Vector3.forward * 10, BallType.SPIN, 0, 25);
			BallDeliverer.bd.MakeHawkEyeCalculations(last);
			int onCam = 0;
			Func<bool> At(string state) => () =>
			{
				bool up = CutSceneManager.csm.activeCutScene == ww && ww.cam.activeSelf && !CamManager.cm.currentMainCamera.gameObject.activeSelf;
				bool at = Tap() && inn.inningStates == state;
				TapScreen(up && ++onCam > 10);	// a tap after ten frames
				return at;
			};
			Engine.Run(900, At("bowlerRuning_2"));
			foreach (int r in new[] { 1, 0, 4, 2, 0, 6 }) Bowl(r, false, At("bowlerRuning_2"), 8 + r);
			Assert.True(onCam > 10 && ww.hasShownCutScene && ww.Canvas.activeSelf);
			var lines = UnityEngine.Object.FindObjectsOfType<LineRenderer>().Where(l => l.name.StartsWith(ww.WagonWheelHawkEye.name) && l.positionCount > 0).ToList();
			var struck = inn.overManager.overs[0].balls.Where(b => b.isStruckByBat).ToList();	// (the AI bowler's own balls in between, not played at, are not)
			Assert.NotEmpty(lines);
			Assert.Equal(struck.Select(b => { BallDeliverer.bd.MakeHawkEyeCalculations(b); return BallDeliverer.bd.ballPositionAtTime(0.01f); }), lines.Select(l => l.GetPosition(0)));
			Assert.All(lines, l => Assert.True(l.GetPosition(l.positionCount - 1).z >= StdPositions.s.battingWicket.position.z));
			Assert.Equal("bowlerRuning_2", inn.inningStates);
			Assert.True(CamManager.cm.currentMainCamera.gameObject.activeSelf);
		}

		// At a Test's session break the day's summary counts the break down (from the minutes left when the player last quit one) with
		// Next hidden; when it runs out the teams are ready and Next shows.
		[Fact]
		public void TheBreakBetweenSessionsCountsDownOnTheDaysSummaryThenNextShows()
		{
			Play(false, "Test", "Next", "Play");
			Skip();
			PlayerPrefs.SetInt("myTimeSpan", 2);
			var d = InningSummary.dayStatusInstance;
			InningDayCutScene.instance.screenToShow = InningDayCutScene.session1Screen;	// lunch
			CutSceneManager.csm.addCutScene(InningDayCutScene.instance);
			Engine.Run(30 * 31);
			Assert.Equal("LUNCH BREAK", d.breakTypeText.text);
			Assert.True(d.timerPanel.activeSelf && !d.nextButtonGO.activeSelf);
			Assert.Equal("000029", string.Concat(d.hoursText.Take(2).Concat(d.minutesText.Take(2)).Concat(d.secondsText.Take(2)).Select(t => t.text)));	// 1:29 left (shown less a minute)
			Assert.InRange(30 * 31 + Engine.Run(3600, () => d.nextButtonGO.activeSelf), 3550, 3600);	// two minutes in
			Assert.False(d.timerPanel.activeSelf);
			Assert.Equal("TEAMS ARE READY TO PLAY NEXT SESSION", d.bottomSummaryText.text);
		}
	}
}
