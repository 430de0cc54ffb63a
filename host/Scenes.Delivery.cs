using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
	// The parts that play each delivery: the ground's marks (creases, stumps, release points), the ball with its body, the batting
	// marker, and the players' animators as their controller runs them (the states the code looks for, the events they send).
	public static partial class Scenes
	{
		static void DeliveryObjects(GameObject root)
		{
			T Get<T>() => root.GetComponentsInChildren<T>(true)[0];
			// the pitch runs along z: the bowler's stumps at -10, the batsman's at 10, the creases 1.2 m in front; off the pitch x > 1.3 is wide
			var s = Get<StdPositions>();
			void At(Transform t, float x, float y, float z) => t.position = new Vector3(x, y, z);
			At(s.bowlingWicket, 0, 0, -10); At(s.battingWicket, 0, 0, 10); At(s.battingCrease, 0, 0, 8.8f); At(s.altBattingCrease, 0, 0, -8.8f);
			At(s.widePositionLeft, -1.3f, 0, 9); At(s.widePositionRight, 1.3f, 0, 9); At(s.testWidePositionLeft, -1.5f, 0, 9); At(s.testWidePositionRight, 1.5f, 0, 9);
			At(s.resetPositionForPlayers, 40, 0, -40); At(s.demoPositionForKeeper, 0, 0, 12); At(s.keeperPositionForStumping, 0, 0, 10.6f);
			At(s.leftStumpPosition, -0.11f, 0.36f, 10); At(s.rightStumpPosition, 0.11f, 0.36f, 10); At(s.bailposition, 0, 0.72f, 10);
			At(s.umpirePosition, 0, 0, -11.5f); At(s.BowlerGoesOutOfRunnersWayRight, 3, 0, -5); At(s.BowlerGoesOutOfRunnersWayLeft, -3, 0, -5);
			foreach (var (side, sx) in new[] { ("Left", -1), ("Right", 1) })
			{
				// the batsman's end (z 9.5) and the runner's (z -9.5): standing there, home, turning just over the crease, half way
				foreach (var (who, z) in new[] { ("batsman", 1), ("runner", -1) })
				{
					At(Pos(s, who + "Pos" + side), sx * 0.5f, 0, z * 9.5f);
					At(Pos(s, who + "EndPos" + side), sx * 0.5f, 0, z * 9.5f);
					At(Pos(s, who + "TempPos" + side), sx * 0.5f, 0, z * 9.1f);
					At(Pos(s, who + "IntPos" + side), sx * 0.5f, 0, 0);
				}
				At(Pos(s, "runnerCreasePos" + side), sx * 0.5f, 0, -8.8f);
				At(Pos(s, "umpPos" + side + "_RunnerSide"), sx * 2, 0, -11.5f);
				At(Pos(s, "endumpPos" + side + "_RunnerSide"), sx * 2, 0, -13);
				// where each action lets the ball go, bowling from the right of the stumps (from the left the run-up's shift moves it across)
				foreach (var (a, h) in new[] { ("Fast", 2.2f), ("SFast", 2.3f), ("Spin", 2f) })
					At(Pos(s, "ReleasePos_" + a + side + "_RightSide"), side == "Right" ? 0.8f : 0.6f, h, -8.6f);
			}
			// the ball, moved by its body; the bowled ball's flight and the batsman's mark (his crease, right or left handed)
			var ball = Get<BallInformationHolder>();
			ball.gameObject.AddComponent<Rigidbody>();
			Get<BallDeliverer>().ball = ball.transform;
			Add(root, "BallDustParticle", typeof(BallDustParticle));
			// the field radar shown to the bowling side; tapped, it opens the field editor: its markers, the presets in turn, a field set by hand, apply
			var fv = Get<FieldView>();
			fv.selector.AddComponent<UnityEngine.UI.Image>();
			fv.fldSelectorOrigin.AddComponent<UnityEngine.UI.GraphicRaycaster>();
			for (int i = 0; i < 16; i++) fv.fldSelectorOrigin.transform.GetChild(i).gameObject.AddComponent<UnityEngine.UI.Image>();
			fv.fieldName.AddComponent<UnityEngine.UI.Text>();
			foreach (var g in new[] { fv.preField, fv.nxtField, fv.presetbtn, fv.manualbtn }) g.transform.SetParent(fv.allButtons.transform);
			Button(fv.radarRoot.transform, "zoomOutRadar", fv.zoomOutRadar);
			Button(fv.preField.transform, "changeFieldPre_", fv.changeFieldPre_);
			Button(fv.nxtField.transform, "changeFieldNext_", fv.changeFieldNext_);
			Button(fv.presetbtn.transform, "onClickPreset", fv.onClickPreset);
			Button(fv.manualbtn.transform, "onClickManual", fv.onClickManual);
			Button(fv.selectbtn.transform, "zoomInRadar", fv.zoomInRadar).gameObject.AddComponent<UnityEngine.UI.Text>();	// labelled APPLY, or CLOSE
			var bm = Get<BattingManager>();
			At(bm.battingPosition, 0.3f, 0, 9.3f); At(bm.resetPositionForBatsman, 0.3f, 0, 9.3f);
			bm.actual.SetParent(bm.battingPosition);
			bm.actual.gameObject.AddComponent<ActualBattingAdjustmant>();
			Get<Stadium>().BoundaryRadius = 65;
			At(Get<WicketKeeperManager>().keeperTrigger, 0, 0, 13);	// past it the keeper takes a ball the batsman missed
			At(Get<WicketCollider>().transform, 0, 0, 10);	// the batsman's stumps
			Add<Swipe>(root, "Swipe");
			// the run buttons' panel: run, run at twice the speed (an inventory item), cancel the run
			Get<InGameIAPElements>().RunningPanel.AddComponent<Animator>();
			var bip = Get<BatsmanInputProcessor>();
			Button(bip.runButton.transform, "Run", bip.runBtn);
			Button(bip.runButton.transform, "Run2x", bip.runBtn2x);
			Button(bip.cancelRunButton, "CancelRun", bip.cancelRunBtn);
			ball.timeReqVsDistanceOfThrow = Curve(0.5f, 2.5f);	// a throw's time (s) and height (m) over 0..1 of 60 m
			ball.heightVsDistanceOfThrow = Curve(1, 6);
			if (SfxClips.sp.Drums.Length == 0) SfxClips.sp.Drums = new[] { new AudioClip() };	// the crowd's drums on a wicket or a six (art: blank)
			// the hit's strength for its timing (0 when the ball is swiped at its ideal place, 1 at the edge of the window), and the power meter's
			AnimationCurve Curve(float at0, float at1) { var c = new AnimationCurve(); c.AddKey(0, at0); c.AddKey(1, at1); return c; }
			ball.hitTimingEASY = Curve(1, 0.4f); ball.hitTimingMEDIUM = Curve(1, 0.3f); ball.hitTimingHARD = Curve(1, 0.2f);
			var pm = Get<PowerMeter>();
			foreach (var c in new[] { pm.easy, pm.medium, pm.hard }) (c.lowPower, c.highPower) = (Curve(0.5f, 0.2f), Curve(1, 0.4f));
			pm.slider.onValueChanged.AddListener(pm.onSliderValueChanged);
			pm.sliderColors = new Color[9];
			// the strokes, each with the swipe that plays it (seen from behind the bowler, down the screen towards him; a right-hander's off
			// side on the left), where the bat meets the ball (in front of his stumps) and how high it goes
			var ss = Get<ShotSelector>();
			ss.allShots = new (System.Type t, float x, float y, float lo, float hi)[] {
				(typeof(DriveShot), 0, -1, 10, 35), (typeof(StraightDriveOnShot), 0.3f, -1, 0, 4), (typeof(OnDriveOnShot), 0.8f, -1, 0, 4),
				(typeof(CoverDriveOffShot), -1, -1, 0, 4), (typeof(SquareDriveShot), -1, -0.3f, 0, 4), (typeof(SquareCutShot), -1, 0.1f, 0, 5),
				(typeof(LateCutShot), -1, 0.8f, 0, 3), (typeof(FlickShot), 1, -0.4f, 0, 4), (typeof(PullShot), 1, 0, 8, 30), (typeof(HookShot), 1, 0.5f, 15, 40),
				(typeof(LegGlanceShot), 0.6f, 1, 0, 3), (typeof(SweepShot), 1, 0.2f, 0, 4), (typeof(SlogSweepShot), 1, -0.6f, 15, 40),
				(typeof(StraightDefensiveShot), 0, -1, 0, 1), (typeof(BackfootDefensiveShot), 0, -0.9f, 0, 1) }.Select(d =>
			{
				var shot = (ShotBase)Add(ss.gameObject, d.t.Name, d.t);
				(shot.shotName, shot.shotSwipeDirection, shot.minElevation, shot.maxElevation, shot.maxForce) = (d.t.Name, new Vector3(d.x, d.y, 0), d.lo, d.hi, 1);
				(shot.allowedDeltaXDeviation, shot.allowedDeltaYDeviation, shot.requiredDotProduct) = (1.2f, 1.2f, 0.6f);
				At(shot.cube, 0.3f, 0.5f, 8.3f);
				return shot;
			}).ToArray();
			// the special shots (each named as its field), taken on their buttons (the game sets the swipe): how high each goes
			foreach (var (t, lo, hi) in new[] { (typeof(HelicopterShot), 20f, 40f), (typeof(ReverseShot), 0f, 5f), (typeof(ScoopShot), 25f, 45f), (typeof(UpperCutShot), 15f, 35f) })
			{
				var f = typeof(ShotSelector).GetField(char.ToLower(t.Name[0]) + t.Name.Substring(1));
				var shot = (ShotBase)Add(ss.gameObject, f.Name, t);
				(shot.shotName, shot.minElevation, shot.maxElevation, shot.maxForce) = (t.Name, lo, hi, 1);
				At(shot.cube, 0.3f, 0.5f, 8.3f);
				f.SetValue(ss, shot);
			}
			// the bowling side's controls: swing dial then speed meter (one button, tapped twice), bowling side, special balls
			var bu = Get<BowlingUser>();
			var cam = Get<CamManager>().gamePlayCam;	// behind the bowler, down the pitch
			At(cam, 0, 6, -16);
			cam.rotation = Quaternion.Euler(15, 0, 0);
			Button(bu.bowlingControlsGO.transform, "SpinSwing", bu.spinSwingSelectionBtn);
			Button(bu.leftSideSelector.transform, "LeftSide", () => bu.leftSideSelectedBtn(true));
			Button(bu.rightSideSelector.transform, "RightSide", () => bu.rightSideSelectedBtn(true));
			var sb = Add<SpecialBallPanel>(root, "SpecialBallPanel");
			foreach (var n in new[] { "googly", "flipper", "carrom", "doosra", "yorker", "reverseSwing" })
				Button(sb, n + "Btn", () => typeof(SpecialBallPanel).GetMethod(n + "Btn").Invoke(sb, null));
			// the next bowler's card: a row for each bowler (tapped: the tapped row's buttonPressed), Next, shown with the card
			var card = Add<BowlerSelectionCard>(root, "BowlerSelectionCard");
			card.animator.transform.SetParent(card.transform);
			var row = Add<BowlerSelectionCardItem>(card.animator.gameObject, "Bowler");
			row.gameObject.AddComponent<RectTransform>();
			row.gameObject.AddComponent<UnityEngine.UI.Image>();
			row.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(() => EventSystem.current.currentSelectedGameObject.GetComponent<BowlerSelectionCardItem>().buttonPressed());
			for (int i = 0; i < 6; i++) Add<UnityEngine.UI.Text>(row.gameObject, "Text" + i);
			row.selected = row.unSelected = new Color[7];
			card.playerSCItem = new BowlerSelectionCardItem[11];
			card.playerSCItem[0] = row;
			card.nextButtonGO = Button(card.animator, "Next", card.nextButton).gameObject;
			// the batting squad: a row for each of the eleven (name, type, age; tapped to pick the striker or the non-striker)
			var squad = Add<PlayerAssign>(root, "PlayerAssign");
			squad.pal = new PlayerSelectionBtn[11];
			for (int i = 0; i < 11; i++)
			{
				var b = squad.pal[i] = Add<PlayerSelectionBtn>(squad.gameObject, "Batsman" + i);
				b.gameObject.AddComponent<UnityEngine.UI.Image>();
				for (int k = 0; k < 3; k++) Add<UnityEngine.UI.Text>(b.gameObject, "Text" + k);
				Button(b, "Pick", b.clickonPlayerToSelectBat);
				b.playerDeselect = b.playerAvailableBlue;	// one look for a batsman free to pick
			}
			var next = Get<LoadGameScenes>().battinsSelectionNextBtn;	// the squad's Next, lit once two batsmen are picked
			if (next.GetComponent<UnityEngine.UI.Image>() == null) next.gameObject.AddComponent<UnityEngine.UI.Image>();
			foreach (var p in PlayerGOholder.pp.yourPlayers.Concat(PlayerGOholder.pp.oppPlayers))
				if (p.animator.GetComponent<AnimationEventReciever>() == null) PlayerAnimator(p);
		}

		static Transform Pos(StdPositions s, string name) => (Transform)typeof(StdPositions).GetField(name).GetValue(s);

		// the player's model (under him in his prefab): its controller's states as the code names them, the events its clips send
		static void PlayerAnimator(Player p)
		{
			var a = p.animator;
			a.gameObject.AddComponent<AnimationEventReciever>();
			foreach (var h in new[] { p.ballingHandPosition, p.animationBallTransform }) { h.SetParent(p.transform, false); h.localPosition = new Vector3(0.3f, 1.2f, 0.4f); }	// his hand
			// his bat's face, a hand's width either side of his stance, its toe 0.1 m up: a ball met at the face (or up to 0.05 m past an edge, as
			// the game takes it) has its centre higher than its radius (0.03 m), where the game's flight after the hit starts and lands
			p.bf = Add<BatFace>(p.gameObject, "BatFace");
			p.bf.transform.localPosition = Vector3.zero;
			foreach (var (e, x, y) in new[] { (p.bf.topEdge, -0.5f, 1f), (p.bf.botEdge, 0.5f, 0.1f) }) { e.SetParent(p.bf.transform); e.localPosition = new Vector3(x, y, 0); }
			// his body (the game turns it on for the striker): legs a stride apart along the crease, in front of his stumps, up to his shoulders
			var body = p.playerCollider.transform;
			body.gameObject.tag = "BatsmanCollider";
			body.SetParent(p.transform, false);
			(body.localPosition, body.localScale) = (new Vector3(0, 0.75f, 0), new Vector3(0.8f, 1.5f, 0.3f));
			var t = a.transitions;
			// the bowler's run-up for his action, the ball leaving his hand (the throw event) after it, then back to his mark
			foreach (var act in new[] { BowlingAction.spinLeft, BowlingAction.spinRight, BowlingAction.fastLeft, BowlingAction.fastRight, BowlingAction.sfastLeft, BowlingAction.sfastRight })
			{
				var n = act.animationStateName;
				t.Add((null, AnHash.BL_beginBowling, 0, n, null, x => x.GetInteger(AnHash.BL_BowlingAction) == act.Animator_BL_BowlingAction));
				t.Add((n, 0, 1, n + "Left", "ThrowEvent", null));
				t.Add((n + "Left", 0, 0.5f, "returnToBowl", null, null));
			}
			// the keeper: gathering the ball to the stumps while his catch is on, breaking them, appealing
			t.Add((null, 0, 0, "WKCatchToStump", null, x => x.GetBool(AnHash.WK_CatchTrigger)));
			t.Add((null, AnHash.WK_StumpTrigger, 0, "WKCatchToStump", null, null));
			t.Add((null, AnHash.WK_appeal, 0, "Appeal", null, null));
			foreach (var s in WK_StumpingAction.actions)
				t.Add((null, Animator.StringToHash(s.animationTrigger), 0, s.stateNameInAimator, null, null));
		}
	}
}
