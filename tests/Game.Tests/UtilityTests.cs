using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// The utility, UI-helper and prototype scripts, each added to a game object and run on the engine stand-in's frame loop.
	public class UtilityTests : IDisposable
	{
		public UtilityTests() => Engine.Reset();
		public void Dispose() => Input.touches = new Touch[0];

		// added to an inactive object, wired as the scene would hold it, then woken
		static T Make<T>(Action<T> wire) where T : Component
		{
			var g = new GameObject(typeof(T).Name);
			g.SetActive(false);
			var c = g.AddComponent<T>();
			wire(c);
			g.SetActive(true);
			return c;
		}
		static T Child<T>(Component parent) where T : Component
		{
			var g = new GameObject(typeof(T).Name);
			g.transform.SetParent(parent.transform);
			return g.AddComponent<T>();
		}
		static void Near(Vector3 want, Vector3 got) => Assert.True(Vector3.Distance(want, got) < 0.01f, want + " != " + got);

		[Fact]
		public void AGroupTableCountsPointsAndRunRateAndTheSortedListRanksHighestFirst()
		{
			GroupTeam ind = new GroupTeam("IND"), aus = new GroupTeam("AUS"), eng = new GroupTeam("ENG");
			GroupMatch Play(GroupTeam a, GroupTeam b, bool tied, float runsGiven, float runsScored)
			{
				var m = new GroupMatch { TeamA = a, TeamB = b, isCompleted = true, isTied = tied, winningTeam = tied ? null : a, rrInfoA = new RunRateInfo(runsGiven, runsScored, 120, 120) };
				m.rrInfoB = RunRateInfo.getRunRateInfoForOpponent(m.rrInfoA);
				return m;
			}
			GroupMatch m1 = Play(ind, aus, false, 150, 180), m2 = Play(aus, eng, true, 160, 160), m3 = Play(eng, ind, false, 140, 141);
			ind.matches = new[] { m1, m3 };
			aus.matches = new[] { m1, m2 };
			eng.matches = new[] { m2, m3 };
			var table = new MSortedList(4);
			foreach (var t in new[] { aus, ind, eng })
			{
				t.updateAllValues();
				table.Add(t.points, t);
			}

			Assert.Equal((2, 1, 1, 0), (ind.points, ind.wins, ind.losses, ind.ties));
			Assert.Equal((1, 1), (aus.points, aus.ties));
			Assert.Equal(3, eng.points);
			Assert.Equal((30f - 1f) / 240f, ind.nrr, 4);
			Assert.Equal(new[] { eng, ind, aus }, Enumerable.Range(0, table.Count).Select(table.getObject));
			table.Remove(ind);
			Assert.Equal(new object[] { eng, aus, null }, new[] { 0, 1, 2 }.Select(table.getObject));
		}

		[Fact]
		public void TheSwipeDetectorReportsLeftAndRightSwipesLongerThanItsMinimum()
		{
			var s = new GameObject("Swipe").AddComponent<SwipeDetector>();
			s.minSwipeDistX = 100;
			var got = "";
			s.addCallbackMethods(() => got += "L", () => got += "R");
			foreach (var (from, to) in new[] { (800f, 500f), (200f, 600f), (400f, 450f) })
				foreach (var (phase, x) in new[] { (TouchPhase.Began, from), (TouchPhase.Moved, (from + to) / 2), (TouchPhase.Ended, to) })
				{
					Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, 300) } };
					Engine.Step();
				}
			Assert.Equal("LR", got);
		}

		[Fact]
		public void TheGradientColoursAMeshFromItsBottomToItsTop()
		{
			var vh = new VertexHelper();
			vh.AddUIVertexTriangleStream(new[] { 0, 10, 5 }.Select(y => new UIVertex { position = new Vector3(y, y), color = new Color(1, 0, 0) }).ToList());
			new GameObject("Title").AddComponent<GradientEffect>().ModifyMesh(vh);

			var s = new List<UIVertex>();
			vh.GetUIVertexStream(s);
			Assert.Equal(new byte[] { 0, 255, 127 }, s.Select(v => v.color.g));
			Assert.All(s, v => Assert.Equal(v.color.r, v.color.b));
		}

		[Fact]
		public void TheHoledSpriteCoversItsOuterRectAroundTheRectTransform()
		{
			var g = new GameObject("Hole");
			g.AddComponent<RectTransform>().sizeDelta = new Vector2(100, 60);
			g.AddComponent<Image>();
			var h = g.AddComponent<HoledSprite>();
			h.outer = new Rect(-200, -100, 400, 200);
			var vh = new VertexHelper();
			h.ModifyMesh(vh);

			Assert.Equal(new[] { new Rect(-200, 30, 400, 70), new Rect(-200, -100, 400, 70), new Rect(-200, -30, 150, 60), new Rect(50, -30, 150, 60) }, h.r);
			var s = new List<UIVertex>();
			vh.GetUIVertexStream(s);
			Assert.Equal(24, s.Count);
			Assert.Equal(new Vector3(50, -30), s[18].position);
			Assert.Equal(new Vector3(200, 30), s[20].position);
		}

		[Fact]
		public void TheScrollViewsSelectAndSnapToTheNearestPanel()
		{
			var pan = Engine.Prefab("Pan");
			pan.AddComponent<RectTransform>();
			var loop = Make<LoopableVerticalScrollView>(v => { v.panPrefab = pan; v.panCount = 3; v.panOffset = 10; });
			Engine.Step();
			Assert.Equal(3, loop.transform.childCount);
			Assert.Equal((-110f, 1), (loop.contentRect.anchoredPosition.y, loop.selectedPanID));
			loop.contentRect.anchoredPosition = new Vector2(0, -217);
			Engine.Step();
			Assert.Equal(2, loop.selectedPanID);

			var pans = new GameObject[3];
			var snap = Make<ScoreCardSnapScroll>(s =>
			{
				s.gameObject.AddComponent<RectTransform>();
				for (int i = 0; i < 3; i++)
					(pans[i] = Child<RectTransform>(s).gameObject).transform.localPosition = new Vector3(-300 * i, 0);
				s.instPans = pans;
				(s.panOffset, s.snapSpeed, s.scaleOffset, s.scaleSpeed) = (100, 10, 1, 10);
			});
			Engine.Step();
			var content = (RectTransform)snap.transform;
			content.anchoredPosition = new Vector2(-380, 0);
			Engine.Run(120);
			Assert.Equal(1, snap.selectedPanID);
			Assert.Equal(-300, content.anchoredPosition.x, 0);
			Assert.Equal(new[] { 0.5f, 1f, 0.5f }, pans.Select(p => (float)Math.Round(p.transform.localScale.x, 2)));
		}

		[Fact]
		public void WalkersFollowABezierSplineAndADecoratorPlacesItemsAlongIt()
		{
			var spline = new GameObject("Spline").AddComponent<BezierSpline>();
			spline.points = new[] { new Vector3(0, 0), new Vector3(0, 1), new Vector3(1, 1), new Vector3(1, 0) };
			SplineWalker Walker(SplineWalkerMode mode)
			{
				var w = new GameObject("Walker").AddComponent<SplineWalker>();
				(w.spline, w.duration, w.mode, w.lookForward) = (spline, 1, mode, true);
				return w;
			}
			var (once, loop, pingPong) = (Walker(SplineWalkerMode.Once), Walker(SplineWalkerMode.Loop), Walker(SplineWalkerMode.PingPong));
			Engine.Run(15);
			Near(new Vector3(0.5f, 0.75f), pingPong.transform.position);
			Near(Vector3.right, pingPong.transform.forward);
			Engine.Run(25);
			Near(Vector3.right, once.transform.position);
			Near(new Vector3(20 / 27f, 2 / 3f), pingPong.transform.position);
			Near(new Vector3(7 / 27f, 2 / 3f), loop.transform.position);

			var d = Make<SplineDecorator>(x => (x.spline, x.frequency, x.items) = (spline, 3, new[] { Engine.Prefab("Flag").transform }));
			Assert.Equal(3, d.transform.childCount);
			Near(new Vector3(0.5f, 0.75f), d.transform.GetChild(1).position);
			Near(Vector3.right, d.transform.GetChild(2).position);
		}

		[Fact]
		public void RotateAnimationTurnsAboutItsAxisAtItsSpeed()
		{
			var r = new GameObject("Spinner").AddComponent<RotateAnimation>();
			(r.axis, r.speed) = (Vector3.up, 90);
			Engine.Run(30);
			Near(Vector3.right, r.transform.forward);
		}

		[Fact]
		public void TheRadialScalerPullsInVerticesBeyondItsRadius()
		{
			var s = new GameObject("Ground").AddComponent<RadialScaler>();
			(s.deformationBeginRadius, s.scale) = (5, 0.5f);
			var f = Child<MeshFilter>(s);
			f.transform.localPosition = new Vector3(0, 0, 2);
			f.mesh.vertices = new[] { new Vector3(6, 1, -2), new Vector3(1, 0, 1) };
			Engine.Step();
			Near(new Vector3(5.5f, 1, -2), f.mesh.vertices[0]);
			Near(new Vector3(1, 0, 1), f.mesh.vertices[1]);
		}

		[Fact]
		public void TheCircleLaysItsLineOnARingOfItsRadius()
		{
			var g = new GameObject("Ring");
			var line = g.AddComponent<LineRenderer>();
			g.AddComponent<Circle>();
			Engine.Step();
			Assert.False(line.useWorldSpace);
			var points = Enumerable.Range(0, line.positionCount).Select(line.GetPosition).ToList();
			Assert.Equal(3, points.Count);
			Assert.All(points, p => Assert.Equal(0.5f, p.magnitude, 4));
			Near(points[0], points[2]);
			Near(-points[0], points[1]);
		}

		[Fact]
		public void HideByAlphaHidesAndShowsItsCanvasGroup()
		{
			var h = new GameObject("Popup").AddComponent<HideByAlpha>();
			h.hide(0.3f);
			Assert.Equal((0f, false), (h.cg.alpha, h.IsShown));
			h.show(0.3f);
			Assert.Equal((1f, true), (h.cg.alpha, h.IsShown));
		}

		[Fact]
		public void ADynamicTableFillsRowsClonedFromItsTemplate()
		{
			var table = Make<DynamicTable>(t =>
			{
				t.parent = t.transform;
				var row = t.itemN1 = Child<DynamicRow>(t);
				row.textRow = row.gameObject.AddComponent<TextRow>();
				row.textRow.texts = new[] { Child<Text>(row), Child<Text>(row) };
				row.buttonRow = row.gameObject.AddComponent<ButtonRow>();
				row.buttonRow.buttons = new[] { Child<Button>(row) };
				row.filterRow = row.gameObject.AddComponent<FilterRow>();
				row.filterRow.filter = new string[1];
			});
			table.instantiateElements(3);
			var clicked = -1;
			for (int i = 0; i < 3; i++)
			{
				int n = i;
				table.setTexts(i, "Batsman " + i, (10 * i).ToString());
				table.setButtonRow(i, () => clicked = n);
				table.setFilterRow(i, i % 2 == 0 ? "IND" : "AUS");
			}
			var rows = table.dynamicRow;
			Assert.False(table.itemN1.gameObject.activeSelf);
			Assert.All(rows, r => Assert.True(r.gameObject.activeSelf));
			Assert.Equal(new[] { "Batsman 2", "20" }, rows[2].GetComponentsInChildren<Text>().Select(t => t.text));
			rows[1].GetComponentInChildren<Button>().onClick.Invoke();
			Assert.Equal(1, clicked);
			Assert.Equal(new[] { true, false, true }, rows.Select(r => r.filterRow.testFilter("IND")));

			table.destroyElements();
			Engine.Step();
			Assert.Equal(1, table.transform.childCount);
		}

		[Fact]
		public void TheTimerShowsDaysHoursMinutesAndSecondsLeftAndNeverBelowZero()
		{
			var t = new GameObject("Timer").AddComponent<TimerUI>();
			Func<string> shown = () => string.Join(":", new[] { t.daysText, t.hoursText, t.minutesText, t.secondsText }.Select(x => x.text));
			t.refreshBreakTimeUI(new TimeSpan(3, 4, 5, 6));
			Assert.Equal("03:04:05:06", shown());
			t.refreshBreakTimeUI(TimeSpan.FromSeconds(-5));
			Assert.Equal("00:00:00:00", shown());
		}

		[Fact]
		public void TheHawkeyePanelShowsTheOversBallSpeedsInTheirTrailColours()
		{
			var p = Make<HawkeyePanel>(x => x.elements = new[] { Child<HawkeyeLayoutElement>(x), Child<HawkeyeLayoutElement>(x) });
			var red = new Color(1, 0, 0);
			p.populate(new List<BallChar> { new BallChar { speed = 40 } }, "Starc", new[] { new Material { color = red } });
			var (first, second) = (p.elements[0], p.elements[1]);
			Assert.Equal(("Starc", "144.0 KMPH", red), (p.bowlerName.text, first.speedText.text, first.ballImage.color));
			Assert.False(first.speedText.gameObject.activeSelf);
			Assert.False(second.gameObject.activeSelf);
			p.showSpeed(0);
			Assert.True(first.speedText.gameObject.activeSelf);
		}

		[Fact]
		public void BallTrajectoryFollowsItsParabolasBouncesAndRollToAStop()
		{
			var b = new GameObject("Trajectory").AddComponent<BallTrajectory>();
			b.StartPosition = new Vector3(0, 2, 0);
			b.TargetTransform.position = new Vector3(0, 0, 10);
			(b.Velocity, b.Gravity, b.Restitution, b.MaxBounces, b.RollDeceleration) = (10, 9.8f, 0.5f, 2, -2);
			Engine.Run(15);

			Near(new Vector3(0, 2.225f, 5), b.balll.position);
			Assert.Equal(3, b.Parabolas.Count);
			Assert.Equal(1f, b.GetFirstBounceTime(), 4);
			Assert.Equal(0.5f, b.GetTimeAtZ(5), 4);
			Near(new Vector3(0, 0, 10), b.GetFirstBouncePosition());
			Near(new Vector3(0, 0, 20.561f), b.GetLastBouncePosition());
			Near(new Vector3(0, 0, 45.561f), b.GetPositionAtEnd());
			Assert.True(b.InRollingSegmentAtTime(b.Duration - 0.1f));
		}
	}
}
