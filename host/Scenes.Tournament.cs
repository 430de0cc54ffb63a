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
			// a match: its teams, name, date and result; its countdown (days, hours, minutes) and its state's buttons
			var match = Engine.Prefab("LiveMatch");
			var info = Add<CanvasGroup>(match, "Info").gameObject;
			foreach (var n in new[] { "Flag1", "Flag2" })
				Add<Image>(info, n);
			foreach (var n in new[] { "Name", "Team1", "Team2", "Date", "Venue", "Result" })
				Add<Text>(info, n);
			var data = Add<CanvasGroup>(match, "Countdown").gameObject;
			foreach (var n in new[] { "Days", "Hours", "Minutes" })
			{
				var d = Node(data, n);
				for (int i = 0; i < 4; i++)
					Add<Text>(d, n + i);
			}
			Add<Button>(data, "Locked");
			Add<Button>(data, "Expired");
			Button(data.transform, "PlayLive", ui.OnClickPlay);
			Add<Text>(data, "EndsIn");
			Button(data.transform, "ResumeLive", ui.OnClickPlay);
			Button(data.transform, "DeleteLive", ui.onClickdeleteMatch);
			ui.matchPrefab = match;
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
