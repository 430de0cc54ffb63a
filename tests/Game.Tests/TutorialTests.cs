using System;
using System.Collections.Generic;
using System.Linq;
using Nakama;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The first-time user's tutorial match, offered on the main menu, and the multiplayer menu's first-time steps.
	public class TutorialTests
	{
		public TutorialTests()
		{
			StartTests.NewPlayer();
			NServer.Reset();
		}

		static bool Offered() => ModalPanel.Instance().modalPanelObject.activeSelf && ModalPanel.Instance().questionText.text == MlAppConfig.config.tutorialMsg;

		// a finger's swipe, or drag, by (dx, dy) pixels
		static void Touch(float dx, float dy)
		{
			foreach (var (phase, at) in new[] { (TouchPhase.Began, 0), (TouchPhase.Moved, 1), (TouchPhase.Ended, 1) })
			{
				Input.touches = new[] { new Touch { phase = phase, position = new Vector2(640 + dx * at, 400 + dy * at), deltaPosition = phase == TouchPhase.Moved ? new Vector2(dx, dy) : Vector2.zero, deltaTime = Engine.FrameTime } };
				Engine.Step();
			}
			Input.touches = new Touch[0];
		}

		// A new player's first start offers the tutorial match. Taken, he loses the toss and bats, then bowls, the first three balls of an
		// over each, doing as each of its hints asks in turn (a swipe is taken only once the hint asks for it; the speed meter stops time
		// until he stops it). Done, it is not offered again, nor on the next start, where the multiplayer menu shows its first-time steps.
		[Fact]
		public void ANewPlayerIsOfferedTheTutorialOnceAndItTakesHimThroughItsSteps()
		{
			StartTests.ToMainMenu(skipTutorial: false);
			var m = ModalPanel.Instance();
			Assert.True(Offered());
			Assert.Equal(("START", "SKIP"), (m.yesButtonText.text, m.noButtonText.text));
			MatchTests.Press("yesButton");
			Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");
			Engine.Step();
			var tm = TutorialManager.instance;
			var hints = typeof(TutorialManager).GetFields().Where(f => f.FieldType == typeof(GameObject)).ToArray();
			var shown = new List<string>();
			for (int i = 0; i < 4000 && !MatchSummary.ms.tutorialComplete.activeSelf; i++)
			{
				shown.AddRange(hints.Where(f => ((GameObject)f.GetValue(tm)).activeSelf).Select(f => f.Name).Except(shown));
				if (tm.speedSelectionInfo.alpha == 1 && !shown.Contains("speedSelectionInfo")) shown.Add("speedSelectionInfo");
				var (inn, t, bu) = (Match.mmd.currentInnings, Toss_Controller.instance, BowlingUser.bUI);
				bool bowling = inn?.inningIndex == 1 && inn.inningStates == "bowlerWaiting_1" && inn.executedStartBowling;
				if (t.coinSelectionScreen.activeInHierarchy) MatchTests.Press("Heads");
				else if (t.tossLostScreen.activeInHierarchy && !t.lostScreenBowlingBtn.activeSelf) MatchTests.Press("Bat");
				else if (tm.swipeToPlayShot.activeSelf && BallInformationHolder.ballInfo.transform.position.z > 0) Touch(-100, -100);
				else if (tm.bouncePositionSelectionInfo.activeSelf) Touch(0, 30);
				else if (tm.sideSelectionInfo.activeSelf) MatchTests.Press(bu.leftSideSelector.activeSelf ? "LeftSide" : "RightSide");
				else if (bowling && (!bu.spinSwingSelected || !bu.speedoMeterSelected && (tm.speedSelectionInfo.alpha == 0 || Time.timeScale == 0))) MatchTests.Press("SpinSwing");
				Engine.Step();
			}
			Assert.True(MatchSummary.ms.tutorialComplete.activeSelf);
			Assert.Equal(new[] { "popUp", "radarZoomInfo", "swipeToPlayShot", "pitchUIInstructions", "play3Balls", "bouncePositionSelectionInfo", "spinSwingSelectionInfo",
				"speedSelectionInfo", "sideSelectionInfo", "goodluckScreen" }, shown);
			Assert.Equal(new[] { "popUp" }, hints.Where(f => ((GameObject)f.GetValue(tm)).activeSelf).Select(f => f.Name));	// each step's hint gone once done
			Assert.Equal(2, Match.mmd.allInnings.Count(i => i?.overManager.currentOver.balls.Count == 3));

			MatchTests.Press("nextButton");
			Engine.Run(30, () => Engine.LoadedScene == "MainMenu");
			Engine.Step();
			Assert.False(Offered());
			Engine.Reset();
			Host.Scenes.Register();
			StartTests.ToMainMenu(() => NkSessionMgr.mgr._session != null, false);
			Assert.False(Offered());
			MatchTests.Press("Multiplayer");
			Assert.Equal("ENTER YOUR DREAM TEAM NAME.", CustomPopUp.instance.messageText.text);
			Assert.True(CustomPopUp.instance.popUp.activeSelf);
		}
	}
}
