using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VoxelBusters.RuntimeSerialization;

namespace Host
{
	// The scenes that the game loads, built in code as the editor's scene files would hold them.
	public static partial class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene("Splash", Splash);
			Engine.RegisterScene("MainMenu", MainMenu);
			Engine.RegisterScene("GameSceneG", GameSceneG);
		}

		public static void Splash()
		{
			// a shipped build's testing flags: its analytics events and its tutorials on (the always-active testing switches off)
			var tm = new GameObject("TestingManager").AddComponent<TestingManager>();
			tm.enableAppIceEvents = tm.enableTDEvents = true;
			tm.makeTutorialActive = tm.makeMPMainMenuTutorialActive = true;
			new GameObject("Prefences").AddComponent<Prefences>();
			var sfx = new GameObject("SfxPlayer");
			sfx.SetActive(false);
			sfx.AddComponent<SfxPlayer>().AudioSourceCacheSize = 8;
			sfx.SetActive(true);
			new GameObject("SfxClips").AddComponent<SfxClips>();
			new GameObject("SplashAudio").AddComponent<SplashAudio>();
			var data = new GameObject("GameData");
			data.AddComponent<AllPlayerData>();
			data.AddComponent<AllTeamData>();
			data.AddComponent<PlayerPrefCountry>();	// the country first offered, from the time zone
			data.AddComponent<ServerDataConfigTeams>();
			var nsdk = new GameObject("NSDK");
			nsdk.SetActive(false);
			nsdk.AddComponent<NSDK>();
			var ncAds = new GameObject("NCAdsEventHandler");
			ncAds.SetActive(false);
			ncAds.AddComponent<NCAdsEventHandler>();
			var switchKill = new GameObject("SwitchKill");
			switchKill.SetActive(false);
			var sk = switchKill.AddComponent<SwitchKill>();
			sk.NSDK = nsdk;
			sk.NCadsEventHandler = ncAds;
			switchKill.SetActive(true);
			// the managers that live on through every scene
			var managers = new GameObject("Managers");
			managers.AddComponent<SaveMode>();
			managers.AddComponent<Adscalls>();
			managers.AddComponent<ReturningFromGameScene>();
			managers.AddComponent<MPWallet>();
			managers.AddComponent<GameRPCs>();
			var nk = new GameObject("NkSessionMgr");
			nk.SetActive(false);
			nk.AddComponent<NkSessionMgr>().profile = new LocalUserProfile(false, "", "", null, 0);
			nk.SetActive(true);
			MultiplayerObjects();
			var splash = new GameObject("SplashCanvas");
			splash.AddComponent<LoadingScreenMessage>();
			splash.AddComponent<SplashSceneScript>().permissionPanel.SetActive(false);
		}

		static T Add<T>(GameObject parent, string name) where T : Component
		{
			var g = new GameObject(name);
			g.transform.SetParent(parent.transform);
			return g.AddComponent<T>();
		}

		// a button that calls what the editor's On Click list would
		static Button Button(Component parent, string name, UnityAction click)
		{
			var b = Add<Button>(parent.gameObject, name);
			b.onClick.AddListener(click);
			return b;
		}

		static Player PlayerPrefab()
		{
			var g = Engine.Prefab("Player");
			g.AddComponent<UIDSystem>();
			var p = g.AddComponent<Player>();
			p.animator = Add<Animator>(g, "Model");	// his model under him, with his animator and what records him for the replay
			p.animator.gameObject.AddComponent<RecordElement>();
			p.playerRenderer = g.AddComponent<PlayerRenderer>();
			p.playerRenderer.bat.gameObject.AddComponent<MeshFilter>();
			p.playerRenderer.hair.gameObject.AddComponent<MeshFilter>();
			return p;
		}

		public static void MainMenu()
		{
			// the player models' looks, as Resources/PlayerDefinations would hold them
			foreach (var n in AllPlayerData.allPlayerInfos.Values.Select(i => i.modelDefinationPrefabName).Distinct())
				foreach (var m in new[] { n, n + "Test" })
					Engine.RegisterResource("PlayerDefinations/" + m, Engine.Prefab(m).AddComponent<ModelDefination>().gameObject);
			new GameObject("ScreenManager").AddComponent<ScreenManager>();
			new GameObject("TournamentManager").AddComponent<TournamentManager>();
			new GameObject("MatchMakingData").AddComponent<Match>();
			new GameObject("ServerTime").AddComponent<ServerTime>();
			new GameObject("BeltarixSDKML").AddComponent<BeltarixSDKML>();
			new GameObject("SwitchingCoroutine").AddComponent<SwitchingCoroutine>();
			new GameObject("AllModelDefinations").AddComponent<AllModelDefinations>().deRefrencedDefination = Engine.Prefab("Default").AddComponent<ModelDefination>();
			var holder = new GameObject("PlayerGOholder");
			holder.SetActive(false);
			holder.AddComponent<PlayerGOholder>().player_HighEndDevices = PlayerPrefab();
			holder.SetActive(true);
			var live = new GameObject("LiveData");
			live.AddComponent<LiveSeriesData>();
			live.AddComponent<LiveButtonData>();
			live.AddComponent<SplLiveSeriesData>();
			live.AddComponent<MpMainMenuFTUE>();

			var canvas = new GameObject("MainMenuCanvas");
			canvas.SetActive(false);
			var menu = canvas.AddComponent<LoadGameMenu>();
			menu.splashImages = new[] { new Sprite() };
			menu.ma = canvas.AddComponent<MenuAnimation>();
			menu.yourConFlag.AddComponent<Image>();
			menu.oppoConFlag.AddComponent<Image>();
			menu.overStaticText.AddComponent<Text>();
			menu.btnSound.AddComponent<AudioSource>().clip = new AudioClip();
			var main = menu.mainmenuAnim = Add<Animator>(canvas, "MainMenuScreen");
			Button(main, "QuickMatch", menu.loadQuickMatch);
			Button(main, "T20", menu.LoadT20);
			Button(main, "ODI", menu.Load5050);
			Button(main, "Test", menu.LoadTest);
			Button(main, "Settings", menu.settingButton);

			var teams = menu.teamSelectionAnim = Add<Animator>(canvas, "TeamSelectionScreen");
			var ts = teams.gameObject.AddComponent<TeamSelectionScreen>();
			var item = Engine.Prefab("TeamItem");
			Add<Text>(item, "TeamName");
			ts.ssvYourTeam = Add<SnappScrollingVertical>(teams.gameObject, "YourTeams");
			ts.ssvOpponentTeam = Add<SnappScrollingVertical>(teams.gameObject, "OpponentTeams");
			foreach (var ssv in new[] { ts.ssvYourTeam, ts.ssvOpponentTeam })
			{
				ssv.itemPrefab = item;
				ssv.content.SetParent(ssv.transform);
			}
			Button(teams, "YourTeamUp", ts.yourTeamScrollUpBtn);
			Button(teams, "YourTeamDown", ts.yourTeamScrollDownBtn);
			Button(teams, "OpponentTeamUp", ts.opponentTeamScrollUpBtn);
			Button(teams, "OpponentTeamDown", ts.opponentTeamScrollDownBtn);
			Button(teams, "Next", menu.loadGameSetting);
			Button(teams, "Back", menu.BacktoModeScreen);

			// the match setup: a row each of the overs, difficulties and modes offered, and a button that steps each row on
			var setup = menu.gameSettingAnim = Add<Animator>(canvas, "GameSettingScreen");
			var gs = setup.gameObject.AddComponent<GameSettingScreen>();
			gs.overLayout = Options(gs, "OverOptions");
			gs.difficultyLayout = Options(gs, "DifficultyOptions");
			gs.modeLayout = Options(gs, "ModeOptions");
			Button(gs.overLayout, "Overs", menu.loadOverNxt).onClick.AddListener(gs.generateView);
			Button(gs.difficultyLayout, "Difficulty", menu.loadDiffNxt).onClick.AddListener(gs.generateView);
			Button(gs.modeLayout, "Mode", menu.loadGameModeNxt).onClick.AddListener(gs.generateView);
			Button(setup, "Play", menu.loadToMainGame);
			Button(setup, "Back", menu.backToTeamSel);

			// the settings screen starts shown, as saved in the scene; the menu's Start shows the main screen instead
			var settings = menu.currentlyVisible = menu.settingScreenAnim = Add<Animator>(canvas, "SettingScreen");
			var prefab = Engine.Prefab("Settings");
			var st = prefab.AddComponent<Settings>();
			System.Func<global::Settings> s = () => global::Settings.instance;
			st.soundText = Add<Text>(Button(prefab.transform, "Sound", () => s().onClickSound()).gameObject, "SoundText");
			st.musicText = Add<Text>(Button(prefab.transform, "Music", () => s().onClickMusic()).gameObject, "MusicText");
			st.replayText = Add<Text>(Button(prefab.transform, "Replay", () => s().onClickReplay()).gameObject, "ReplayText");
			st.controlsText = Add<Text>(Button(prefab.transform, "Controls", () => s().onClickControls()).gameObject, "ControlsText");
			Button(prefab.transform, "Support", () => s().onClickSupport());
			st.termsGO = Node(prefab, "Terms");
			st.termsGO.SetActive(false);
			Button(st.termsGO.transform, "CloseSupport", () => s().onClickCloseSupportPanel());
			settings.gameObject.AddComponent<InstantiateSettingScreen>().settingScreenPrefab = prefab;
			Button(settings, "Back", menu.backFromSettingsButton);

			var modal = Add<ModalPanel>(canvas, "ModalPanel");
			foreach (var (b, t) in new[] { (modal.yesButton, modal.yesButtonText), (modal.noButton, modal.noButtonText), (modal.closeButton, null) })
			{
				b.transform.SetParent(modal.modalPanelObject.transform);
				t?.transform.SetParent(b.transform);
			}
			modal.modalPanelObject.SetActive(false);
			Add<NotificationMessage>(canvas, "NotificationMessage");
			Add<InstantiateMpLaunchWelcomeScreen>(canvas, "MpLaunchWelcome");
			Add<UserHudScreen>(canvas, "UserHud");
			Add<InstantiateMpDailyBonus>(canvas, "MpDailyBonus");
			StoreObjects(canvas, menu);
			TournamentObjects(canvas, menu);
			MpScreenObjects(canvas, menu);
			canvas.SetActive(true);
		}

		public static void GameSceneG()
		{
			new GameObject("GameManager").AddComponent<GameManager>();
			GameSceneObjects();
			// the coin toss screens, shown by the toss cut scene
			var toss = new GameObject("Toss").AddComponent<Toss_Controller>();
			foreach (var g in new[] { toss.interactiveScreens, toss.coinSelectionScreen, toss.tossWonScreen, toss.tossLostScreen })
				g.transform.SetParent(toss.transform);
			Button(toss.coinSelectionScreen.transform, "Heads", toss.headBtn);
			Button(toss.coinSelectionScreen.transform, "Tails", toss.TailBtn);
			Button(toss.tossWonScreen.transform, "Bat", toss.selectBattingBtn);
			Button(toss.tossWonScreen.transform, "Bowl", toss.selectBowlingBtn);
			// lost: only the opponent's choice is offered
			toss.lostScreenBattingBtn = Button(toss.tossLostScreen.transform, "Bat", toss.selectBattingBtn).gameObject;
			toss.lostScreenBowlingBtn = Button(toss.tossLostScreen.transform, "Bowl", toss.selectBowlingBtn).gameObject;
			foreach (var g in new[] { toss.videoAdButtonForBat, toss.videoAdButtonForBowl })	// or a rewarded video to take the other
			{
				g.transform.SetParent(toss.tossLostScreen.transform);
				g.AddComponent<Button>().onClick.AddListener(toss.WatchAdsToBatOrBowlButton);
			}
			// the batting side's special shots (from the inventory, else a rewarded video offered), and the pause button
			var bp = InGameIAPElements.instance.BattingPanel.gameObject.AddComponent<BattingPanel>();
			Button(bp, "HelicopterShot", bp.helicopterShotBtn);
			Button(bp, "ReverseShot", bp.reverseShotBtn);
			Button(bp, "ScoopShot", bp.scoopShotBtn);
			Button(bp, "UpperCutShot", bp.upperCutShotBtn);
			Button(PauseMenu.pm.transform.parent, "Pause", () => LoadGameScenes.instance.loadpauseScreen());	// in the tutorial it offers to leave it
			var note = new GameObject("NotificationMessage");	// the scene's toast banner
			note.SetActive(false);
			Add<Animator>(note, "Message").gameObject.AddComponent<Text>();
			note.AddComponent<NotificationMessage>();
			note.SetActive(true);
		}
	}
}
