using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	// The main menu's multiplayer screens: the dashboard and the prefabs that its Instantiate* scripts open, as the scene holds them.
	public static partial class Scenes
	{
		static T Prefab<T>(string name) where T : Component => Engine.Prefab(name).AddComponent<T>();

		// a button of a prefab's row item: it acts on the item that holds the pressed (selected) button
		static Button Own<T>(Component parent, string name, Action<T> act) where T : Component =>
			Button(parent, name, () => act(EventSystem.current.currentSelectedGameObject.GetComponentInParent<T>()));

		static ReOrderableList Rol<T>(Component parent, string name) where T : Component
		{
			var l = Add<ReOrderableList>(parent.gameObject, name);
			l.verticalLayoutTransform = l.transform;
			l.listItemPrefab = Engine.Prefab(name + "Item");
			l.listItemPrefab.AddComponent<Image>();
			l.listItemPrefab.AddComponent<ROLDragHandler>();
			Add<T>(l.listItemPrefab, "Info");
			return l;
		}

		// a table of rows, each with its texts and images
		static Table Grid(Component parent, string name, int rows, int texts, int images)
		{
			var t = Add<Table>(parent.gameObject, name);
			t.texts = new TextRow[rows];
			t.images = new ImageRow[rows];
			for (int r = 0; r < rows; r++)
			{
				var row = Node(t.gameObject, "Row" + r);
				(t.texts[r] = row.AddComponent<TextRow>()).texts = Enumerable.Range(0, texts).Select(i => Add<Text>(row, "Text" + i)).ToArray();
				(t.images[r] = row.AddComponent<ImageRow>()).images = Enumerable.Range(0, images).Select(i => Add<Image>(row, "Image" + i)).ToArray();
			}
			return t;
		}

		// a screen's first-time steps (MpMainMenuFTUE): its dark background, hidden until a step shows it, and above it the places where a
		// step lifts what it points at
		static GameObject FtueBG(Component screen, out Transform left, out Transform right)
		{
			var bg = Node(screen.gameObject, "FtueBG");
			bg.SetActive(false);
			(left, right) = (Node(screen.gameObject, "FtueLeft").transform, Node(screen.gameObject, "FtueRight").transform);
			return bg;
		}

		static GameObject[] Items<T>(GameObject parent, int n, Action<T> wire) where T : Component =>
			Enumerable.Range(0, n).Select(i => { var c = Add<T>(parent, typeof(T).Name + i); wire(c); return c.gameObject; }).ToArray();

		static void MpScreenObjects(GameObject canvas, LoadGameMenu menu)
		{
			// the field plans that the team strategy offers: a match's first twelve fields, by their names and places
			var fm = new GameObject("FieldManagerMainMenu");
			fm.SetActive(false);
			for (int i = 0; i < 12; i++)
				Field(fm, i);
			fm.AddComponent<FieldManagerMainMenu>();
			fm.SetActive(true);

			// the looks of a challenge's players (MpInboxItem.getYourPLayerInfo)
			foreach (var m in new[] { "LowEndDev/BlueTeam", "LowEndDev/RedTeam", "LowEndDev/BlueTeamTest", "LowEndDev/RedTeamTest" })
				Engine.RegisterResource("PlayerDefinations/" + m, Engine.Prefab(m).AddComponent<ModelDefination>().gameObject);
			Button(menu.mainmenuAnim, "Multiplayer", menu.showMPDashBoardScreen);
			var dash = (menu.mpDashBoardScreen = Add<Animator>(canvas, "MpDashBoardScreen")).gameObject;
			dash.SetActive(false);
			dash.AddComponent<MpModeScreen>();
			var d = Prefab<LoadMPDashBoardScreen>("MpDashBoard");
			d.editTeamBtn.onClick.AddListener(() => LoadMPDashBoardScreen.instance.editTeamBtnClick());
			d.strategyBtn.onClick.AddListener(() => LoadMPDashBoardScreen.instance.strategyBtnClick());
			d.userStatsBtn.onClick.AddListener(() => LoadMPDashBoardScreen.instance.userStatsBtnClick());
			d.coinBtn.onClick.AddListener(() => LoadMPDashBoardScreen.instance.storeBtnClick());
			d.joinRoomBtn.onClick.AddListener(() => LoadMPDashBoardScreen.instance.mpJoinRoomBtnClick());
			d.backBtn.onClick.AddListener(() => LoadMPDashBoardScreen.instance.backToMainMenuBtnClick());
			Button(d, "PlayChallenge", () => LoadGameMenu.instance.loadMpMatchSettings());
			(d.editTeamGO, d.joinRoomGO) = (d.editTeamBtn.gameObject, d.joinRoomBtn.gameObject);
			d.ftueBG = FtueBG(d, out d.ftueParent, out _);
			Add<InstantiateMpDashboardScreen>(dash, "MpDashBoard").mpDashBoardScreenPrefab = d.gameObject;
			// the player's tournaments: each resumes its fixtures, or shows its result
			var mine = Add<MPUserTournamentStatus>(d.gameObject, "MyTournaments");
			mine.mpTournamentItems = Items<MPUserTournamentStatusItem>(mine.gameObject, 5, t =>
			{
				t.timerUI = Add<TimerUI>(t.gameObject, "Timer");
				t.btn.gameObject.AddComponent<Image>();
			});

			// the tournament rooms: the rooms on offer, joining one (matchmaking), its fixtures and points table
			var room = Prefab<MPJoinRoomScreen>("MpJoinRoom");
			room.gameObject.AddComponent<MPTournamentRoomConfig>();
			var rooms = Add<MPRoomScrollView>(room.mpJoinRoomPanel = Node(room.gameObject, "RoomsPanel"), "Rooms");
			rooms.horizontalLayout = rooms.gameObject.AddComponent<HorizontalLayoutGroup>();
			var ri = Prefab<MPRoomItems>("MpRoom");
			ri.texts = new[] { "Name", "Prize", "Fee", "Join" }.Select(n => Add<Text>(ri.gameObject, n)).ToArray();
			ri.joinRoomBtn = Add<Button>(ri.gameObject, "JoinRoom");
			rooms.mpRoomItem = ri.gameObject;
			rooms.ftueBG = FtueBG(rooms, out rooms.ftueParent, out _);
			Button(room, "RoomsBack", () => MPJoinRoomScreen.instance.hide());
			Add<InstantiateMpJoinRoom>(dash, "MpJoinRoom").mpJoinRoomPrefab = room.gameObject;
			var jt = Prefab<MpJoinTournamentScreen>("MpJoinTournament");
			jt.joinedOpponentsTable = Grid(jt, "Opponents", 4, 3, 2);
			Button(jt, "CancelJoin", () => InstantiateMPJoinTournamentScreen.instance.joinTournamentScreen_Instance.backButtonPresed());
			Add<InstantiateMPJoinTournamentScreen>(dash, "MpJoinTournament").joinTournamentScreenPrefab = jt.gameObject;
			var tb = Prefab<MPLeaderBoardScreen>("MpTournamentBoard");
			tb.timerUI = Add<TimerUI>(tb.gameObject, "Timer");
			tb.allILeaderBoardItems = Items<MPLeaderBoardItem>(tb.leaderBoardPanel = Node(tb.gameObject, "Points"), 4, t => { });
			tb.allFixturesItems = Items<MPFixtureItem>(tb.fixturesPanel = Node(tb.gameObject, "Fixtures"), 12, f => f.playBtnGO = Own<MPFixtureItem>(f, "PlayFixture", x => x.playBtn()).gameObject);
			Button(tb, "PointsTab", () => MPLeaderBoardScreen.instance.leaderBoardBtn());
			Button(tb, "FixturesTab", () => MPLeaderBoardScreen.instance.fixtureBtn());
			Button(tb, "TournamentBack", () => MPLeaderBoardScreen.instance.closePanel());
			tb.ftueBG = FtueBG(tb, out tb.ftueParent, out _);
			tb.ftueFixtureItem = Items<MPFixtureItem>(tb.ftueParent.gameObject, 1, f => f.playBtnGO = Own<MPFixtureItem>(f, "PlayFixture", x => x.playBtn()).gameObject)[0];
			tb.ftueFixtureItem.SetActive(false);
			Add<InstantiateMPLeaderBoardScreen>(dash, "MpTournamentBoard").mpLeaderBoardScreenPrefab = tb.gameObject;

			// the team: name, players, confirm
			var sel = Prefab<MpTeamSelector>("MpTeamSelector");
			Func<MpTeamSelector> s = () => InstantiateMpTeamSelector.instance.InstantiatePrefab();
			sel.teamNameInput.transform.SetParent(sel.transform);
			sel.autoSelectGO = Button(sel, "AutoSelect", () => s().autoSelectButton()).gameObject;
			sel.confirmTeamGO = Button(sel, "ConfirmTeam", () => s().confirmTeamButton()).gameObject;
			sel.confirmTeamGO.AddComponent<BounceEffectUI>();
			Button(sel, "TeamBack", () => s().backButton());
			sel.editLogoGO = Button(sel, "EditLogo", () => s().editLogoButton()).gameObject;
			(sel.editNameGO, sel.selectPlayerGO, sel.teamSelectionCriteria) = (sel.teamNameInput.gameObject, Node(sel.gameObject, "Players"), sel.teamSelectionCriteriaText.gameObject);
			sel.teamSelectionCriteria.transform.SetParent(sel.transform);
			sel.teamSelectionCriteria.SetActive(false);
			sel.ftueBG = FtueBG(sel, out sel.ftueParentLeft, out sel.ftueParentRight);
			Add<InstantiateMpTeamSelector>(dash, "MpTeamSelector").mpTeamSelectorPrefab = sel.gameObject;
			// the logos (art: blank sprites under their names), a row each in the logo dialog; a row's click picks its logo
			for (int i = 1; i <= 6; i++)
				Engine.RegisterResource("Logos/LOGO " + i, new Sprite { name = "LOGO " + i });
			var logos = Prefab<LogoSelectorDialog>("LogoSelector");
			logos.logoTable = Grid(logos, "Logos", 6, 1, 3);
			for (int i = 0; i < 6; i++)
			{
				int k = i;
				logos.logoTable.texts[i].gameObject.AddComponent<Button>().onClick.AddListener(() => InstantiateLogoSelector.instance.logoSelector_Instance.selectLogoButton(k));
			}
			Add<InstantiateLogoSelector>(dash, "LogoSelector").logoSelectorPrefab = logos.gameObject;

			// the strategy: batting and bowling orders (drag and drop), each bowler's field plan
			var ts = Prefab<TeamStrategyScreen>("TeamStrategy");
			var rol = ts.orderedData = Add<ROLItemDataHandler>(ts.gameObject, "Orders");
			rol.ROLBatsman = Rol<ROLBatsmanItem>(rol, "Batsmen");
			rol.ROLBowler = Rol<ROLBowlerItem>(rol, "Bowlers");
			Own<ROLBowlerItem>(rol.ROLBowler.listItemPrefab.transform.GetChild(0), "FieldPlan", b => b.openFieldPlan());
			// a row's player: his stats dialog
			Own<ROLBatsmanItem>(rol.ROLBatsman.listItemPrefab.transform.GetChild(0), "BatsmanInfo", b => b.showInfo());
			Own<ROLBowlerItem>(rol.ROLBowler.listItemPrefab.transform.GetChild(0), "BowlerInfo", b => b.showInfo());
			var psd = Prefab<PlayerStatsDialog>("PlayerStatsDialog");
			psd.basicInfo = Grid(psd, "BasicInfo", 1, 6, 0);
			psd.performanceStats = Grid(psd, "Performance", 3, 2, 1);
			psd.strengthsWeaknesses = Grid(psd, "StrengthsWeaknesses", 3, 2, 0);
			Button(psd, "PlayerStatsClose", () => InstantiatePlayerStatsDialog.instance.playerStatsDialog_Instance.closeButton());
			Add<InstantiatePlayerStatsDialog>(dash, "PlayerStatsDialog").playerStatsDialogPrefab = psd.gameObject;
			var fv = Add<FieldViewMainMenu>(ts.gameObject, "FieldView");
			fv.radarOrigin = Node(fv.gameObject, "Radar").transform;	// the radar, a marker for each fielder of the plan shown
			for (int i = 0; i < 9; i++) Node(fv.radarOrigin.gameObject, "Dot" + i);
			for (int i = 0; i < 12; i++)
			{
				int k = i;
				Button(fv, "Plan " + i, () => { TeamStrategyScreen.instance.selectedBowler.setFieldPLan(k); FieldViewMainMenu.instance.hideFieldRadar(); });
			}
			ts.confirmTeamGO = Button(ts, "SetStrategy", () => TeamStrategyScreen.instance.nextBtn()).gameObject;
			ts.confirmTeamGO.AddComponent<BounceEffectUI>();
			ts.backButtonGO = Button(ts, "StrategyBack", () => TeamStrategyScreen.instance.backBtn()).gameObject;
			(ts.batsmanReOrderPanelGO, ts.bowlersReOrderPanelGO) = (rol.ROLBatsman.gameObject, rol.ROLBowler.gameObject);
			ts.ftueBG = FtueBG(ts, out ts.ftueParentLeft, out ts.ftueParentRight);
			Add<InstantiateTeamStrategyScreen>(dash, "TeamStrategy").teamStrategyScreenPrefab = ts.gameObject;

			// a challenge: overs and entry fee, then the search for an opponent
			var ms = Prefab<MpMatchSettingsScreen>("MpMatchSettings");
			ms.overLayout = Options(ms, "MpOvers");
			ms.betLayout = Options(ms, "MpFees");
			Button(ms, "FindOpponent", () => MpMatchSettingsScreen.instance.nextButton());
			Button(ms, "MpSettingsBack", () => MpMatchSettingsScreen.instance.backButton());
			Add<InstantiateMpMatchSettings>(dash, "MpMatchSettings").mpMatchSettingsPrefab = ms.gameObject;
			var mm = Prefab<MpMatchMaking>("MpMatchMaking");
			Button(mm, "CancelSearch", () => MpMatchMaking.instance.back());
			Add<InstantiateMpMatchMakingScreen>(dash, "MpMatchMaking").mpMatchMakingPrefab = mm.gameObject;

			// the player's stats: team, winnings, games won, win rate, tournaments won, streak, recent form, 4s, 6s, 50s, 100s, wickets
			var stats = Prefab<MPUserStatsUI>("MpUserStats");
			stats.panelGO = Node(stats.gameObject, "StatsPanel");
			Text[] texts(string n, int k) => Enumerable.Range(0, k).Select(i => Add<Text>(stats.panelGO, n + i)).ToArray();
			stats.subTopBarText = texts("Top", 2);
			stats.midPanelText = texts("Mid", 4);
			stats.recentFormText = texts("Form", 5);
			stats.bottomBarText = texts("Bottom", 5);
			Button(stats, "StatsClose", () => MPUserStatsUI.instance.closeButton());
			Add<InstantiateMpStats>(dash, "MpUserStats").mPlayerStatsPrefab = stats;
			// the multiplayer store: the coin packs on sale, and the wallet
			var mpStore = Prefab<MPStoreScreen>("MpStore");
			var packs = Add<StoreScrollView>(mpStore.mpStorePanel = Node(mpStore.gameObject, "MpStorePanel"), "MpCoinPacks");
			packs.horizontalLayout = packs.gameObject.AddComponent<HorizontalLayoutGroup>();
			packs.walletText = Add<Text>(packs.gameObject, "MpWallet");
			packs.coinImages = new Sprite[3];
			var pack = Prefab<IAPStoreItem>("MpCoinPack");
			pack.texts = new[] { Add<Text>(pack.gameObject, "PackName"), Add<Text>(pack.gameObject, "Coins") };
			pack.buyButton = Add<Button>(pack.gameObject, "BuyPack");
			packs.storeItem = pack.gameObject;
			Button(mpStore, "MpStoreClose", () => MPStoreScreen.instance.hide());
			Add<InstantiateMpStore>(dash, "MpStore").mpStorePrefab = mpStore.gameObject;

			// a leaderboard's prize won (the rewards module's winner observer opens it): congratulations, the winner's form, thanks
			var reward = Prefab<MpRewardPanelScreen>("MpRewardPanel");
			reward._congratsPanel = Node(reward.gameObject, "Congrats");
			reward._fillFormPanel = Node(reward.gameObject, "WinnerForm");
			reward._thanksPanel = Node(reward.gameObject, "Thanks");
			reward.user_nameIF = Add<InputField>(reward._fillFormPanel, "Name");
			reward.emailIF = Add<InputField>(reward._fillFormPanel, "Email");
			reward.contactNoIF = Add<InputField>(reward._fillFormPanel, "ContactNo");
			reward.emailIF.contentType = InputField.ContentType.EmailAddress;
			reward._fillFormPanel.SetActive(false);
			reward._thanksPanel.SetActive(false);
			Button(reward._congratsPanel.transform, "ClaimReward", () => MpRewardPanelScreen.instance.claimBtnClick());
			Button(reward._fillFormPanel.transform, "SubmitReward", () => MpRewardPanelScreen.instance.submitBtnClick());
			Button(reward, "RewardClose", () => MpRewardPanelScreen.instance.hide());
			Add<InstantiateMpRewardPanel>(canvas, "MpRewardPanel").mpRewardPanelPrefab = reward.gameObject;

			// the first-time steps' pop-up message
			var pop = Add<CustomPopUp>(canvas, "CustomPopUp");
			pop.popUp.transform.SetParent(pop.transform);
			pop.popUp.SetActive(false);
			pop.messageText.transform.SetParent(pop.popUp.transform);
			pop.popUpRect = pop.popUp.AddComponent<RectTransform>();

			var bonus = Prefab<DailyBonus>("MpDailyBonus");
			Button(bonus, "CollectBonus", () => DailyBonus.instance.CollectRewardsButton());
			canvas.GetComponentInChildren<InstantiateMpDailyBonus>(true).mpDailyBonusPrefab = bonus.gameObject;
			var welcome = Prefab<MpWelcomeLaunchScreen>("MpLaunchWelcome");
			Button(welcome, "MpPlayNow", () => MpWelcomeLaunchScreen.instance.onClickPlayNow());
			Button(welcome, "MpWelcomeClose", () => MpWelcomeLaunchScreen.instance.onClickCancel());
			canvas.GetComponentInChildren<InstantiateMpLaunchWelcomeScreen>(true).mpLaunchWelcomeScreenPrefab = welcome.gameObject;

			// the mailbox, opened by the main menu's "my challenges" button: inbox and outbox tabs, one row each (more are copied from it)
			if (MpMailFetcher.fetcher == null) new GameObject("MpMailFetcher").AddComponent<MpMailFetcher>();
			var mail = Add<MPMailBoxScreen>(canvas, "MailBox");
			mail.gameObject.SetActive(false);
			Button(menu.mainmenuAnim, "MyChallenges", () => { mail.gameObject.SetActive(true); mail.show(); }).gameObject.AddComponent<MainMenuMyChallengesButtonUI>();
			var tabs = (mail.tab = Add<TabsV2>(mail.gameObject, "Tabs")).gameObject;
			mail.tab.onGOs = new[] { Node(tabs, "InboxOn"), Node(tabs, "OutboxOn") };
			mail.tab.offGOs = new[] { Node(tabs, "InboxOff"), Node(tabs, "OutboxOff") };
			Button(mail, "Inbox", mail.showInbox);
			Button(mail, "Outbox", mail.showOutbox);
			Button(mail, "MailBack", mail.hide);
			var inRow = Add<MpInboxItem>(mail.inboxPanel = Node(mail.gameObject, "InboxPanel"), "InboxItem");
			inRow.yesBtn = Own<MpInboxItem>(inRow, "Accept", r => r.yesButton());
			inRow.cancelBtn = Own<MpInboxItem>(inRow, "Reject", r => r.cancelButton());
			inRow.claimBtn = Own<MpInboxItem>(inRow, "ClaimInbox", r => r.claimButton());
			mail.inboxItems.Add(inRow);
			var outRow = Add<MpOutboxItem>(mail.outboxPanel = Node(mail.gameObject, "OutboxPanel"), "OutboxItem");
			(outRow.nudgeBtn = Own<MpOutboxItem>(outRow, "Nudge", r => r.nudgeButton())).gameObject.AddComponent<Image>();
			outRow.claimBtn = Own<MpOutboxItem>(outRow, "ClaimOutbox", r => r.claimButton());
			mail.outboxItems.Add(outRow);

			// the leaderboards, opened by the main menu's button showing the player's ranks: daily, weekly and monthly tabs, one row (copied for more)
			var lb = Add<MpLeaderBoardUI>(canvas, "Leaderboards");
			lb.gameObject.SetActive(false);
			Button(menu.mainmenuAnim, "MpLeaderboards", () => { lb.gameObject.SetActive(true); lb.initializeItems(); }).gameObject.AddComponent<MainMenuLeaderboardButtonUI>();
			lb.tab = Add<Tabs>(lb.gameObject, "LbTabs");
			lb.tab.images = new[] { Add<Image>(lb.tab.gameObject, "DailyTab"), Add<Image>(lb.tab.gameObject, "WeeklyTab"), Add<Image>(lb.tab.gameObject, "MonthlyTab") };
			Button(lb, "Daily", lb.dailyLeaderboard);
			Button(lb, "Weekly", lb.weeklyLeaderboard);
			Button(lb, "Monthly", lb.monthlyLeadeboard);
			Button(lb, "LeaderboardBack", lb.backButton);
			lb.items.Add(lb.leaderBoarditem = Add<MpLeaderboardElement>(Node(lb.gameObject, "Ranks"), "Rank"));
			lb.yourRankItem = Add<MpLeaderboardElement>(lb.gameObject, "YourRank");
		}
	}
}
