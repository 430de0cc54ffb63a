using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// Deliveries in the game scene, ball by ball as the bowling, batting, running and fielding parts play them.
	public class DeliveryTests
	{
		public DeliveryTests() => StartTests.NewPlayer();

		// a quick match from the main menu, the player's side batting first or bowling
		static Innings Play(bool userBats = true)
		{
			MatchTests.Load(false, userBats, "QuickMatch", "Next", "Play");
			return Match.mmd.currentInnings;
		}

		// frames until the innings reaches a state, the player skipping each screen between the balls (cut scenes are not these parts')
		// (but the bowler's card, where the player picks the next bowler, and the squad when a batsman is out, where he picks the next batsman)
		static void RunTo(string state, Action each = null)
		{
			RunTo(() => Match.mmd.currentInnings.inningStates == state, each);
			Assert.Equal(state, Match.mmd.currentInnings.inningStates);
		}
		static void RunTo(Func<bool> until, Action each = null) => Engine.Run(600, () =>
		{
			if (until()) return true;
			var csm = CutSceneManager.csm;
			var t = Match.mmd.currentInnings.battingTeam;
			var picks = new CutScene[] { BowlerSelectionCutScene.instance, t.currentBatsman?.isOut != false || t.runner?.isOut != false ? BatSelectionCutscene.instance : null };
			var keep = picks.Where(c => c != null && csm.containsInQueue(c)).ToList();
			if (!keep.Contains(csm.activeCutScene))
			{
				csm.resetCutScenesAndManager(true);
				csm.scenesAvailableToShow = false;
				keep.ForEach(csm.addCutScene);
			}
			foreach (var c in UnityEngine.Object.FindObjectsOfType<CutScene>()) c.hasShownCutScene |= !picks.Contains(c);
			each?.Invoke();
			return false;
		});
		// the player taps the first batsman free on the squad, when it is shown after a wicket
		static Player PickNextBatsman()
		{
			var t = Match.mmd.currentInnings.battingTeam;
			if (CutSceneManager.csm.activeCutScene != BatSelectionCutscene.instance) return null;
			var row = PlayerAssign.instance.pal.First(r => !r.p.isOut && r.p != t.currentBatsman && r.p != t.runner);
			row.transform.Find("Pick").GetComponent<Button>().onClick.Invoke();
			return row.p;
		}
		static void Frames(int n) => RunTo(() => n-- <= 0);
		static void Press(string name) => Press(GameObject.Find(name).GetComponent<Button>());
		// a tap selects the button, as Unity's input does, then runs its listeners
		static void Press(Button b)
		{
			EventSystem.current.SetSelectedGameObject(b.gameObject);
			b.onClick.Invoke();
		}

		// where the bowler's action lets the ball go: its own release point, moved across with the run-up when he bowls from the other side
		static Vector3 Release(BowlingAction a) => ((Transform)typeof(StdPositions).GetField("ReleasePos_" + a.actionName + "_RightSide").GetValue(StdPositions.s)).position
			+ (BowlerManager.bm.bowlingSide > 0 ? Vector3.zero : a.startPositionLeftSide - a.startPositionRightSide);

		[Fact]
		public void TheAiBowlsRunsUpReleasesAtTheThrowEventTheBallBouncesWhereBounceAtAimsAndTheNextOverGoesToAnother()
		{
			var inn = Play();
			Assert.True(inn.isAIBowling);
			for (int ball = 0; ball < 2; ball++)
			{
				RunTo("bowlerRuning_2");
				var bowler = inn.bowlingTeam.currentBowler;
				var action = BowlingAction.currentAction;
				Assert.True(bowler.animator.GetCurrentAnimatorStateInfo(0).IsName(action.animationStateName));	// the run-up of his action
				Assert.Contains(action, bowler.info.isRightHandedBowler ? new[] { BowlingAction.fastRight, BowlingAction.sfastRight, BowlingAction.spinRight } : new[] { BowlingAction.fastLeft, BowlingAction.sfastLeft, BowlingAction.spinLeft });
				bowler.hasCompletedThrowEvent = false;
				RunTo("balldelivered_3", () => Assert.False(bowler.hasCompletedThrowEvent));
				Assert.True(bowler.hasCompletedThrowEvent);
				var bc = BallInformationHolder.ballInfo.ballchar;
				Assert.Same(bc, BallDeliverer.bd.ballChar);
				Assert.Equal(BounceAt.bt.transform.position, bc.bouncePosition);
				Assert.True((Release(action) - bc.balledFrom).magnitude < 0.01f, bc.balledFrom + " from " + Release(action));
				var path = new List<Vector3>();
				RunTo("Umpire_8", () => path.Add(BallInformationHolder.ballInfo.transform.position));
				Assert.True((path[0] - bc.balledFrom).magnitude < 1f);
				// down to the ground where it pitches
				int low = path.FindIndex(p => p.z > bc.bouncePosition.z) - 1;
				Assert.True(MyMath.DistanceXZ(path[low], bc.bouncePosition) < 1f && path[low].y < 0.3f, path[low] + " vs " + bc.bouncePosition);
			}
			// the over bowled out, the AI hands the next one to another bowler
			var first = inn.bowlingTeam.currentBowler;
			for (int i = 0; i < 12 && inn.overManager.overs.Count < 2; i++) { RunTo("balldelivered_3", () => PickNextBatsman()); RunTo("bowlerRuning_2", () => PickNextBatsman()); }
			Assert.Equal(2, inn.overManager.overs.Count);
			Assert.NotSame(first, inn.bowlingTeam.currentBowler);
			Assert.Same(inn.bowlingTeam.currentBowler, inn.overManager.currentOver.bowledBy);
		}
	

		// The player picks a right-arm pace bowler on the card, drags the bounce marker, stops the swing dial then the speed meter: the ball
		// bowled has them; a special ball (a yorker) is taken from the inventory, and with none left the button offers nothing
		[Fact]
		public void ThePlayerPicksTheBowlerAndHisBounceSwingAndSpeedReachTheDelivery()
		{
			var inn = Play(false);
			Assert.False(inn.isAIBowling);
			RunTo(() => BowlerSelectionCard.bosc.animator.gameObject.activeSelf);
			var row = BowlerSelectionCard.bosc.playerSCItem.First(r => r.player != null && r.player.info.isRightHandedBowler && !r.player.info.ability.isSpinBowler);
			Press(row.GetComponent<Button>());
			Press("Next");
			RunTo(() => inn.executedStartBowling);	// the bowling controls up
			Frames(1);
			Assert.Same(row.player, inn.bowlingTeam.currentBowler);
			var marker = BounceAt.bt.transform.position;
			Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(800, 400), deltaPosition = new Vector2(0, 30), deltaTime = Engine.FrameTime } };
			Frames(1);
			Input.touches = new Touch[0];
			Assert.True(BounceAt.bt.transform.position.z > marker.z + 0.1f, marker + " " + BounceAt.bt.transform.position);
			marker = BounceAt.bt.transform.position;
			Frames(7);
			Press("SpinSwing");
			float swing = BowlingUser.bUI.convertAngleToN101(BowlingUser.bUI.ballRectTransform.rotation.eulerAngles.z);
			Frames(12);
			Press("SpinSwing");
			float fill = BowlingUser.bUI.speedometerProgessBar.fillAmount;
			RunTo("balldelivered_3");
			var bc = BallInformationHolder.ballInfo.ballchar;
			Assert.Equal(marker, bc.bouncePosition);
			Assert.Equal(swing, bc.spinSwingValue, 3);
			Assert.Equal(Mathf.Lerp(BowlingAI.bAI.slowestBallSpeed, BowlingAI.bAI.fastestBallSpeed, Mathf.InverseLerp(BowlingUser.bUI.startFill, BowlingUser.bUI.noBallFill, fill)), bc.speed, 3);
			Assert.True((Release(BowlingAction.currentAction) - bc.balledFrom).magnitude < 0.01f, bc.balledFrom + " from " + Release(BowlingAction.currentAction));

			// the next ball a yorker, the last in the inventory
			RunTo(() => inn.inningStates == "bowlerWaiting_1" && inn.executedStartBowling);
			Frames(1);
			InventoryData.instance.yorkers = 1;
			Press("yorkerBtn");
			Assert.Equal(0, PlayerPrefs.GetInt("yorkers"));
			RunTo("balldelivered_3");
			bc = BallInformationHolder.ballInfo.ballchar;
			var y = SpecialBallProperty.yorker;
			Assert.Equal((y.bounceAt, y.isSpinSwingValue, Mathf.Clamp(y.speed, BowlingAI.bAI.slowestBallSpeed, BowlingAI.bAI.fastestBallSpeed), false), (bc.bouncePosition, bc.spinSwingValue, bc.speed, bc.isNoBall));
			// none left: no ad to watch for one, so the player is told and bowls a ball of his own
			RunTo(() => inn.inningStates == "bowlerWaiting_1" && inn.executedStartBowling);
			Frames(1);
			Press("yorkerBtn");
			Assert.False(BowlingUser.bUI.hasPressedSpecialShot);
			Assert.Equal(0, InventoryData.instance.yorkers);
			Assert.Equal("No Reward Videos Available to show.", ModalPanel.Instance().questionText.text);
		}
	

		// a finger's swipe on the screen, from its start by (dx, dy) pixels
		static void Swipe(float dx, float dy)
		{
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(640, 400) } };
			Frames(1);
			foreach (var phase in new[] { TouchPhase.Moved, TouchPhase.Ended })
			{
				Input.touches = new[] { new Touch { phase = phase, position = new Vector2(640 + dx, 400 + dy) } };
				Frames(1);
			}
			Input.touches = new Touch[0];
		}

		// The player bats with the pro controls: his power on the meter, then a swipe as the ball comes (a too short one does nothing): the
		// stroke is one of the two that fit the swipe best, the ball leaves the bat that way, lofted and hit as hard as the power says
		[Fact]
		public void ASwipePlaysTheStrokeThatFitsItBestWithThePowerOfTheMeter()
		{
			var inn = Play();
			Prefences.p.setAdvanceBattingControls(true);
			foreach (var (power, dx, dy) in new[] { (0.5f, -100f, -100f), (1f, 100f, -20f) })
			{
				RunTo("bowlerRuning_2");
				PowerMeter.pm.slider.value = power;
				RunTo(() => inn.inningStates == "balldelivered_3" && BallInformationHolder.ballInfo.transform.position.z > 0);
				var ball = BallInformationHolder.ballInfo;
				Swipe(dx / 10, dy / 10);
				Assert.False(ball.ballchar.userSwipeAccepted);
				Swipe(dx, dy);
				Assert.True(ball.ballchar.userSwipeAccepted);
				var swipe = new Vector3(dx, dy, 0).normalized;
				var type = PowerMeter.pm.powerType;
				Assert.Equal(power == 1 ? 8 : 4, (int)type);
				var fits = ShotSelector.ss.allShots.Where(s => !s.shotName.Contains("Defensive") && (type.allowsLofted() || s.minElevation <= 5))
					.OrderByDescending(s => Vector3.Dot(s.shotSwipeDirection.normalized, swipe)).Take(2);
				var shot = ShotSelector.ss.maxScoreShot;
				Assert.Contains(shot, fits);
				RunTo("ballHitTravelling_5");
				var hit = ball.transform.position;
				var v = ball.ForceVelocityChange;
				Assert.Equal(Mathf.Lerp(shot.minElevation, shot.maxElevation, (int)type / 8f), Mathf.Atan2(v.y, MyMath.setY(v, 0).magnitude) * Mathf.Rad2Deg, 2);
				Frames(10);
				Assert.True(Vector3.Dot(MyMath.setY(ball.transform.position - hit, 0).normalized, new Vector3(dx, 0, dy).normalized) > 0.99f);
			}
		}

		// The player picks a bowler low in his team's order for the first over: the card for the next over lists him first, by the balls
		// he bowled, and leaves the team's order, which the bowling order and the score card read, as it was
		[Fact]
		public void TheNextBowlersCardListsTheBowlersByBallsBowledAndKeepsTheTeamsOrder()
		{
			var inn = Play(false);
			var order = inn.bowlingTeam.bowlers.ToArray();
			var card = BowlerSelectionCard.bosc;
			RunTo(() => card.animator.gameObject.activeSelf);
			Press(card.playerSCItem.First(r => r.player == order[2]).GetComponent<Button>());
			Press("Next");
			for (int ball = 0; ball < 6; ball++)
			{
				RunTo(() => inn.inningStates == "bowlerWaiting_1" && inn.executedStartBowling);
				Frames(7);
				Press("SpinSwing");
				Frames(12);
				Press("SpinSwing");
				RunTo("balldelivered_3");
			}
			RunTo(() => card.animator.gameObject.activeSelf);
			Assert.Same(order[2], card.playerSCItem[0].player);
			Assert.Equal(order, inn.bowlingTeam.bowlers);
		}

		// The player swipes at a ball, pauses with his finger still down and lifts it in the pause menu: after resuming, his swipe at
		// the next ball plays a stroke
		[Fact]
		public void ASwipeAfterAFingerLiftedInThePauseMenuPlaysTheNextStroke()
		{
			var inn = Play();
			Func<bool> coming = () => inn.inningStates == "balldelivered_3" && BallInformationHolder.ballInfo.transform.position.z > 0;
			RunTo(coming);
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(640, 400) } };
			Frames(1);
			Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(740, 380) } };
			Frames(1);
			Press("Pause");
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(740, 380) } };
			Frames(1);
			Input.touches = new Touch[0];
			Press("resumeBtn");
			RunTo("beginState_0");
			RunTo(coming);
			Swipe(100, -20);
			Assert.True(BallInformationHolder.ballInfo.ballchar.userSwipeAccepted);
		}

		// The player takes a helicopter shot (the last in his inventory) and swipes as the ball comes: the game plays that stroke, straight back
		// past the bowler and lofted, and the ball's runs reach the score
		[Fact]
		public void AHelicopterShotTakenOnItsButtonIsPlayedToItsResult()
		{
			var inn = Play();
			RunTo("bowlerRuning_2");
			InventoryData.instance.helicopters = 1;
			Press("HelicopterShot");
			Assert.Equal(0, PlayerPrefs.GetInt("helicopters"));
			RunTo(() => inn.inningStates == "balldelivered_3" && BallInformationHolder.ballInfo.transform.position.z > 0);
			Swipe(100, 0);
			RunTo("ballHitTravelling_5");
			Assert.Same(ShotSelector.ss.helicopterShot, ShotSelector.ss.maxScoreShot);
			var v = BallInformationHolder.ballInfo.ForceVelocityChange;
			Assert.True(v.z < 0 && Mathf.Abs(v.x) < -v.z / 5 && v.y > 0, v.ToString());
			var bc = BallInformationHolder.ballInfo.ballchar;
			RunTo("beginState_0");
			Assert.True(bc.isStruckByBat);
			Assert.Equal(bc.getScore(), inn.overManager.totalRuns);
			Assert.Same(bc, inn.overManager.lastBall);
		}

		// The player leaves the AI bowler's balls alone: one pitching in line strikes his pads in front of the stumps, and the umpire gives him out LBW;
		// the next that strikes the next batsman's body, passing beside the stumps, is not out
		[Fact]
		public void ABallLeftThatWouldHitTheStumpsStrikesThePadsAndIsOutLbw()
		{
			var inn = Play();
			UnityEngine.Random.InitState(17);	// the AI's deliveries: one of the first few straight at the stumps
			var striker = inn.battingTeam.currentBatsman;
			bool outPop = false;
			for (int i = 0; i < 8 && !striker.isOut; i++) { RunTo("balldelivered_3"); RunTo("beginState_0", () => outPop |= UmpireDecisionPops.instance.outPop.activeSelf); }
			var bc = striker.deliveryWhichGotUOut;
			Assert.Equal(OUT_TYPE.LBW, bc?.outType);
			Assert.True(outPop && !bc.isStruckByBat);
			Assert.Equal(new[] { bc }, inn.overManager.fowDeliveries);
			// the next body hit is judged on its own ball: one that would pass over or beside the stumps is not out
			(BallChar bc, Vector3 at) hit = default;
			for (int i = 0; i < 6 && hit.bc == null; i++)
			{
				RunTo("balldelivered_3", () => PickNextBatsman());
				RunTo("beginState_0", () => { if (BallInformationHolder.ballInfo.isBallHitOnBatsmanBody && hit.bc == null) hit = (BallInformationHolder.ballInfo.ballchar, BallDeliverer.bd.ballPositionAtZ(10)); });
			}
			var s = StdPositions.s;
			Assert.False(hit.at.x >= s.leftStumpPosition.position.x && hit.at.x <= s.rightStumpPosition.position.x && hit.at.y <= s.bailposition.position.y, hit.at.ToString());
			Assert.False(hit.bc.isWicket);
		}

		// The bowling side's player opens the field editor from the radar, steps to the next preset field, shown by its name, and applies it:
		// his fielders take it at once, and it stays for the next ball
		[Fact]
		public void AFieldChosenInTheEditorIsTheFieldForTheNextBall()
		{
			var inn = Play(false);
			RunTo(() => BowlerSelectionCard.bosc.animator.gameObject.activeSelf);
			Press(BowlerSelectionCard.bosc.playerSCItem.First(r => r.player != null).GetComponent<Button>());
			Press("Next");
			RunTo(() => inn.executedStartBowling);
			Frames(1);
			var fm = FieldManager.fm;
			int before = fm.activeIndex;
			var was = fm.currentArrangement;
			Press("zoomOutRadar");
			Press("changeFieldNext_");
			var field = fm.fieldArrangements[FieldView.instance.arrangementIndex];
			// the editor shows the stepped-to field by its own name, and it is another shape: some of its fielders stand more than 10 m
			// from every place of the field before
			Assert.NotEqual(was.arrangementName, field.arrangementName);
			Assert.Equal(field.arrangementName, FieldView.instance.fieldName.GetComponent<Text>().text);
			Assert.True(field.fieldPositions.Count(p => was.fieldPositions.All(q => MyMath.DistanceXZ(p.position, q.position) > 10)) >= 2);
			Press("zoomInRadar");
			Assert.NotEqual(before, fm.activeIndex);
			Assert.Same(field, fm.currentArrangement);
			Frames(7);
			Press("SpinSwing");
			Frames(12);
			Press("SpinSwing");
			RunTo("balldelivered_3");
			RunTo(() => inn.inningStates == "bowlerWaiting_1" && inn.executedStartBowling);
			Assert.Same(field, fm.currentArrangement);
			var fielders = inn.bowlingTeam.rosterPlayers.Where(p => p.playerRole == "fielder3").ToList();
			Assert.Equal(field.fieldPositions.Length, fielders.Count);
			Assert.All(fielders, p => Assert.True(field.fieldPositions.Contains(p.fieldPosition) && MyMath.DistanceXZ(p.transform.position, p.fieldPosition.position) < 3.5f));
		}

		// A lofted drive, a fielder standing where it comes down to his reach: he goes for the catch and takes it before it bounces; the striker is out caught
		[Fact]
		public void AFielderUnderALoftedHitCatchesItAndTheStrikerIsOut()
		{
			var inn = Play();
			Prefences.p.setAdvanceBattingControls(true);
			RunTo("bowlerRuning_2");
			PowerMeter.pm.slider.value = 1;
			inn.battingTeam.currentBatsman.power = 0.5f;	// not one to clear the rope
			RunTo(() => inn.inningStates == "balldelivered_3" && BallInformationHolder.ballInfo.transform.position.z > 0);
			UnityEngine.Random.InitState(3);	// of the two strokes that fit, the lofted drive
			Swipe(0, -100);
			RunTo("ballHitTravelling_5");
			var ball = BallInformationHolder.ballInfo;
			var path = ball.ballPath;
			var fielder = inn.bowlingTeam.rosterPlayers.First(p => p.playerRole == "fielder3");
			fielder.transform.position = MyMath.setY(path.getBallPositionAtT(path.timeForBallToReachCatchHeight(2.35f)), 0);
			var striker = inn.battingTeam.currentBatsman;
			RunTo(() => ball.ballchar.fieldedBy != null);
			var bc = ball.ballchar;
			Assert.Same(fielder, bc.fieldedBy);
			Assert.True(bc.isWicket);
			Assert.Equal(OUT_TYPE.CATCH, bc.outType);
			Assert.Same(striker, bc.outPlayer);
			Assert.True(striker.isOut);
		}

		// The AI's striker is bowled (the ball left for the umpire so): the AI sends in the first of its order not yet in, with no pick by the
		// player, to face the next ball
		[Fact]
		public void WhenItsBatsmanIsOutTheAiSendsInTheNextOfItsOrder()
		{
			var inn = Play(false);
			var t = inn.battingTeam;
			RunTo(() => BowlerSelectionCard.bosc.animator.gameObject.activeSelf);
			Press(BowlerSelectionCard.bosc.playerSCItem.First(r => r.player != null).GetComponent<Button>());
			Press("Next");
			RunTo(() => inn.executedStartBowling);
			var striker = t.currentBatsman;
			var next = t.rosterPlayers.First(p => p.playerRole == "unAssigned" && !p.isOut);
			var bc = inn.overManager.getNewBall();
			bc.setBallChar(Vector3.zero, Vector3.forward * 10, BallType.SPIN, 0, 25);
			bc.isWicket = true;
			bc.outType = OUT_TYPE.BOLD;
			striker.setOut(bc);
			BatSelectionCutscene.instance.hasShownCutScene = false;	// (marked shown by RunTo while no one was out)
			BallInformationHolder.ballInfo.ballchar = bc;
			inn.changeState_ballDelivered_BeginState();
			RunTo(() => inn.inningStates == "bowlerWaiting_1" && inn.executedStartBowling);
			Assert.Same(next, t.currentBatsman);
			Assert.Equal("unAssigned", striker.playerRole);
		}

		// The player hits to the covers and runs one at twice the speed (an item from the inventory): each batsman ends at the other end, and the other has the strike; the next ball he
		// sets off and cancels: no run, each back at his own end
		[Fact]
		public void RunsAreTakenAndCancelledAndTheBatsmenEndAtTheRightCreases()
		{
			var inn = Play();
			UnityEngine.Random.InitState(1);	// deliveries and strokes that keep the ball on the ground
			var t = inn.battingTeam;
			foreach (var runs in new[] { 1, 0 })
			{
				RunTo(() => inn.inningStates == "balldelivered_3" && BallInformationHolder.ballInfo.transform.position.z > 2);
				Swipe(-100, -100);
				RunTo("ballHitTravelling_5");
				Frames(1);	// the fielders go for it
				var bc = BallInformationHolder.ballInfo.ballchar;
				Player striker = t.currentBatsman, runner = t.runner;
				int before = inn.overManager.totalRuns;
				InventoryData.instance.twoX_Speed_Boost = 1;
				Press(runs == 1 ? "Run2x" : "Run");	// the single at twice the speed, the item spent
				Assert.Equal(1 - runs, InventoryData.instance.twoX_Speed_Boost);
				if (runs == 0)
				{
					Frames(3);
					Press("CancelRun");
				}
				RunTo(() => BattingManager.bm.isPlayerWaitingOutside || bc.runScore > 0 && !striker.playerStillRunning && !runner.playerStillRunning);
				Assert.Equal(runs, bc.runScore);
				Assert.True(runs == 1 ? striker.transform.position.z < -7 && runner.transform.position.z > 7 : striker.transform.position.z > 7 && runner.transform.position.z < -7, striker.transform.position + " " + runner.transform.position);
				RunTo("beginState_0");
				Assert.Equal(before + runs, inn.overManager.totalRuns);
				Assert.Same(runs == 1 ? runner : striker, t.currentBatsman);
			}
		}

		// A drive into the covers: the nearest fielder runs to the ball, picks it up and throws it to the keeper, who takes it; the batsmen set
		// off too late, and the keeper's stumping action breaks the wicket: the one running to his end is run out; the player picks who comes in
		[Fact]
		public void AFielderChasesAndThrowsTheKeeperTakesItAndStumpsARunOut()
		{
			var inn = Play();
			UnityEngine.Random.InitState(1);	// a delivery and stroke that keep the ball on the ground
			RunTo(() => inn.inningStates == "balldelivered_3" && BallInformationHolder.ballInfo.transform.position.z > 2);
			Swipe(-100, -100);
			RunTo("ballHitTravelling_5");
			Frames(1);
			var ball = BallInformationHolder.ballInfo;
			var fielder = FieldManager.fm.closestP;
			var from = fielder.transform.position;
			var keeper = inn.bowlingTeam.wicketKeeper;
			Assert.Contains(fielder, inn.bowlingTeam.rosterPlayers);
			Assert.NotSame(keeper, fielder);
			RunTo("ballReturningBack_6");
			Assert.Same(fielder, ball.ballchar.fieldedBy);
			Assert.True((fielder.transform.position - from).magnitude > 2 && MyMath.DistanceXZ(ball.ballchar.fieldedAt, fielder.transform.position) < 2);
			var runner = inn.battingTeam.runner;
			Press("Run");
			RunTo(() => ball.transform.parent == keeper.ballingHandPosition);
			RunTo("beginState_0");
			Assert.Equal(OUT_TYPE.RUNOUT, ball.ballchar.outType);
			Assert.Same(runner, ball.ballchar.outPlayer);
			Assert.True(runner.isOut);
			Assert.Equal(new[] { ball.ballchar }, inn.overManager.fowDeliveries);
			// the player picks the next batsman on the squad: he walks in at the non-striker's end
			RunTo(() => CutSceneManager.csm.activeCutScene == BatSelectionCutscene.instance);
			var next = PickNextBatsman();
			RunTo("bowlerRuning_2");
			Assert.Contains(next, new[] { inn.battingTeam.currentBatsman, inn.battingTeam.runner });
			Assert.All(new[] { inn.battingTeam.currentBatsman, inn.battingTeam.runner }, b => Assert.False(b.isOut));
		}
	}
}
