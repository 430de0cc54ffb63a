using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	// The main menu's offline tournament and live events screens, as the scene holds them.
	public static partial class Scenes
	{
		static void TournamentObjects(GameObject canvas, LoadGameMenu menu)
		{
			Button(menu.mainmenuAnim, "Tournament", menu.TournamentModeButton);
			var screen = menu.tournamentModeScreen = Add<Animator>(canvas, "TournamentModeScreen");
			var tsv = screen.gameObject.AddComponent<TournamentScrollView>();
			// the tournament cards: pressing one (labelled with its name) opens its team selection
			var card = Engine.Prefab("TournamentCard").AddComponent<Tournament>();
			card.btn = Add<Button>(card.gameObject, "Open");
			card.titleText = Add<Text>(card.btn.gameObject, "Title");
			tsv.ssv = Add<SnapScrolling>(screen.gameObject, "Tournaments");
			tsv.ssv.panPrefab = card.gameObject;

			var ts = Add<TournamentTeamSelectionScreen>(screen.gameObject, "TournamentTeamSelection");
			tsv.tournamentTeamSelectionScreen = ts.gameObject;
			ts.overLayout = Options(ts, "Overs");
			ts.difficultyLayout = Options(ts, "Difficulty");
			var item = Engine.Prefab("TournamentTeamItem");
			Add<Text>(item, "TeamName");
			ts.sScrollV = Add<SnappScrollingVertical>(ts.gameObject, "TournamentTeams");
			ts.sScrollV.itemPrefab = item;
			ts.sScrollV.content.SetParent(ts.sScrollV.transform);
			Button(ts, "TournamentTeamUp", ts.scrollUpBtn);
			Button(ts, "TournamentTeamDown", ts.scrollDownBtn);
			Button(ts, "TournamentNext", ts.next);
			Button(ts, "TournamentTeamBack", tsv.closeTSScreen);

			// the fixtures: one card a match (its button labelled with its state), then the trophy card
			var ms = Add<TournamentMatchSelectionScrollView>(screen.gameObject, "TournamentMatches");
			ms.gameObject.SetActive(false);
			ts.matchSelectScreen = tsv.matchSelectScreen = ms.gameObject;
			ms.gridLayout = Add<GridLayoutGroup>(ms.gameObject, "Fixtures");
			var fixture = Engine.Prefab("Fixture").AddComponent<TournamentMatch>();
			fixture.btn = Add<Button>(fixture.gameObject, "PlayFixture");
			fixture.statusText = Add<Text>(fixture.btn.gameObject, "Status");
			// a locked fixture's overlay, over the whole card, takes the taps that would reach its button
			fixture.fadeImage = Add<Image>(fixture.gameObject, "LockOverlay").gameObject;
			var fade = fixture.fadeImage.AddComponent<RectTransform>();
			fade.anchorMin = Vector2.zero;
			fade.anchorMax = new Vector2(1, 1);
			ms.item = fixture.gameObject;
			ms.winningCard = Engine.Prefab("Winning Card").AddComponent<TournamentMatch>().gameObject;
			Button(ms, "TournamentReset", ms.resetTournamentConfig);
			Button(ms, "TournamentMatchesBack", tsv.closeTMSScreen);
			LiveObjects(canvas, menu);
		}

		static GameObject Node(GameObject parent, string name)
		{
			var g = new GameObject(name);
			g.transform.SetParent(parent.transform);
			return g;
		}

		// the live events: the main menu's button (showing the earliest match), the series and their matches
		static void LiveObjects(GameObject canvas, LoadGameMenu menu)
		{
			new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
			new GameObject("MLTimer").AddComponent(typeof(LoadGameMenu).Assembly.GetType("MLTimer"));
			var screen = menu.liveModeScreen = Add<Animator>(canvas, "LiveModeScreen");
			var ui = screen.gameObject.AddComponent<LiveEventsUI>();
			var live = Button(menu.mainmenuAnim, "LiveEvents", menu.LiveModeButton);
			live.onClick.AddListener(() => menu.showScreen(menu.liveModeScreen));
			live.onClick.AddListener(ui.generateEvents);
			menu.liveModeButtonGo = live.gameObject;
			LiveButtonData.instance.matchNameText = Add<Text>(live.gameObject, "LiveMatch");
			LiveButtonData.instance.timeText = Add<Text>(live.gameObject, "LiveTime");

			ui.eventSeriesPanel = Node(screen.gameObject, "Series");
			ui.eventItemTransform = Add<LiveEventsTransform>(ui.eventSeriesPanel, "SeriesPlaces");
			ui.eventItemTransform.allTransform = new Transform[8];
			for (int i = 0; i < 8; i++)
				ui.eventItemTransform.allTransform[i] = Node(ui.eventItemTransform.gameObject, "Place").transform;
			var series = Engine.Prefab("LiveSeries").AddComponent<LiveModeEventItem>();
			series.btn = Add<Button>(series.gameObject, "OpenSeries");
			series.seriesNameText = Add<Text>(series.btn.gameObject, "SeriesName");
			ui.eventPrefab = series.gameObject;

			ui.matchesPanel = Node(screen.gameObject, "Matches");
			ui.matchesPanel.SetActive(false);
			ui.MatchesScrollRect = Node(ui.matchesPanel, "MatchList").transform;
			Button(ui.matchesPanel.transform, "LiveMatchesBack", ui.backFromMatchesPanel);
			ui.matchPrefab = LiveMatch("LiveMatch", ui.OnClickPlay, ui.onClickdeleteMatch, false);

			// the special live events: the menu's button opens their screen, whose main part shows once the series came (else the part saying none came)
			var spl = menu.splLiveModeScreen = Add<Animator>(canvas, "SplLiveModeScreen");
			spl.gameObject.SetActive(false);
			var sui = spl.gameObject.AddComponent<SplLiveSeriesUI>();
			menu.splLiveModeButtonGo = Button(menu.mainmenuAnim, "SplLiveEvents", () => menu.showScreen(menu.splLiveModeScreen)).gameObject;
			Node(spl.gameObject, "SplBackground");
			var splMain = Node(spl.gameObject, "SplMain");
			splMain.SetActive(false);
			Node(spl.gameObject, "SplNoData");
			sui.seriesScrollRect = Node(splMain, "SplSeriesList").transform;
			sui.matchesScroll = Add<ScrollRect>(splMain, "SplMatches");
			sui.MatchesScrollRect = Node(sui.matchesScroll.gameObject, "SplMatchList").transform;
			// a series: its mark when chosen, its names and its dates
			sui.eventPrefab = Engine.Prefab("SplSeries");
			sui.eventPrefab.AddComponent<Button>().onClick.AddListener(sui.OnClickSeries);
			Node(sui.eventPrefab, "Chosen");
			var names = Node(sui.eventPrefab, "Names");
			foreach (var n in new[] { "Name1", "Name2", "Name3" })
				Add<Text>(names, n);
			Add<Text>(sui.eventPrefab, "Dates");
			sui.matchPrefab = LiveMatch("SplMatch", sui.OnClickPlay, sui.onClickdeleteMatch, true);
		}

		// a live match: its teams, name, date and result; its countdown (days, hours, minutes) and its state's buttons;
		// a special event's match holds its countdown in a part of its own, beside its frame and icon
		static GameObject LiveMatch(string name, UnityEngine.Events.UnityAction play, UnityEngine.Events.UnityAction delete, bool timerPart)
		{
			var match = Engine.Prefab(name);
			var info = Add<CanvasGroup>(match, "Info").gameObject;
			foreach (var n in new[] { "Flag1", "Flag2" })
				Add<Image>(info, n);
			foreach (var n in new[] { "Name", "Team1", "Team2", "Date", "Venue", "Result" })
				Add<Text>(info, n);
			var countdown = Add<CanvasGroup>(match, "Countdown").gameObject;
			var timer = timerPart ? Node(countdown, "Timer") : countdown;
			foreach (var n in new[] { "Days", "Hours", "Minutes" })
			{
				var d = Node(timer, n);
				for (int i = 0; i < 4; i++)
					Add<Text>(d, n + i);
			}
			if (timerPart)
			{
				Node(countdown, "TimerFrame");
				Node(countdown, "TimerIcon");
			}
			Add<Button>(countdown, "Locked");
			Add<Button>(countdown, "Expired");
			Button(countdown.transform, "PlayLive", play);
			Add<Text>(countdown, "EndsIn");
			Button(countdown.transform, "ResumeLive", play);
			Button(countdown.transform, "DeleteLive", delete);
			return match;
		}

		// a row of option buttons made from a template with an image and a label
		static HorizontalButtonsLayout Options(Component parent, string name)
		{
			var l = Add<HorizontalButtonsLayout>(parent.gameObject, name);
			l.buttonTemplate = Add<Button>(l.gameObject, "Option");
			l.buttonTemplate.gameObject.AddComponent<Image>();
			Add<Text>(l.buttonTemplate.gameObject, "Label");
			return l;
		}
	}
}
