using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

namespace Host
{
	// The match scene's objects (GameSceneG): managers, stadium, HUD, scoreboard, cut scenes, umpire.
	public static partial class Scenes
	{
		static readonly Assembly game = typeof(Match).Assembly;
		static readonly Type[] gameScene = {
			typeof(InventoryData), typeof(LoadGameScenes), typeof(FirstTimeLoadingMethods), typeof(GreedyCampaignLoader), typeof(StdPositions), typeof(CamManager), typeof(Stadium), typeof(StadiumScoreBoard), typeof(StadiumBanners), typeof(ShadowMaker), typeof(BounceAt),
			typeof(FieldView), typeof(BallInformationHolder), typeof(BallDeliverer), typeof(BowlerManager), typeof(BowlingAI), typeof(BattingManager),
			typeof(WicketKeeperManager), typeof(WicketCollider), typeof(ShotSelector), typeof(TimingMarker), typeof(PowerMeter), typeof(InGameIAPElements), typeof(BatsmanInputProcessor), typeof(BatsmanMoveControlPannel),
			typeof(BowlingUser), typeof(TutorialManager), typeof(RecordManager), typeof(CrowdSoundModulator), typeof(CommentryAudio), typeof(CommentrySoundPack), typeof(MainCameraAnimation), typeof(BeginningCamera),
			typeof(fielderCam), typeof(Umpire), typeof(UmpireDecisionPops), typeof(GameHUD), typeof(PauseMenu), typeof(AutoPlayScreen), typeof(InningSummary), typeof(SessionStartEndCallScript), typeof(MatchSummary),
			typeof(CutSceneManager), typeof(EmptyCutScene), typeof(TossCutScene), typeof(StadiumCutScene), typeof(TeamWalkinCutScene), typeof(BatSelectionCutscene), typeof(BowlerSelectionCutScene),
			typeof(BattingScoreCardCutScene), typeof(BowlingScorecardCutScene), typeof(CurrentBatsmanStatsCutScene), typeof(CurrentBolwerStatsCutScene), typeof(CurrentBatsman50Or100),
			typeof(WalkinBatsmanCutScene), typeof(WalkoutBatsmanCutScene), typeof(InningOverCutScene), typeof(InningDayCutScene), typeof(TargetCutScene), typeof(HawkEyeCutScene), typeof(WagonWheelCutScene), typeof(PlayServicesScript),
			typeof(BattingScorecard), typeof(BowlingScoreCard), typeof(ModalPanel), typeof(ManualFielding),
		};

		static void GameSceneObjects()
		{
			// the match's saved data (found by this name): Match with the over records of its four innings
			var data = Match.mmd.gameObject;
			data.name = "MatchMakingData";
			for (int i = 1; i <= 4; i++)
				if (data.transform.Find("OverManagerForInning" + i) == null) Add(data, "OverManagerForInning" + i, typeof(OverManagement));
			new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
			var root = new GameObject("GameScene");
			root.SetActive(false);
			foreach (var t in gameScene) Add(root, t.Name, t);
			var day = (InningSummary)Add(root, "daySummary", typeof(InningSummary));
			((SwitchingCoroutine)Add(root, "SwitchingCoroutine", typeof(SwitchingCoroutine))).Switch_To_MEC = true;
			Wire(root);
			Add(day.screenPanel, "CustomTimer", typeof(CustomTimer));	// a Test's break between sessions, counted down while the day's summary shows
			FieldPlacings(root);
			T Get<T>() => root.GetComponentsInChildren<T>(true)[0];
			foreach (var f in typeof(CamManager).GetFields())
				if (f.FieldType == typeof(Transform)) { var cam = ((Transform)f.GetValue(Get<CamManager>())).gameObject; cam.AddComponent<Camera>(); cam.AddComponent<Animator>(); }
			foreach (var o in new[] { Get<FieldView>().radarOrigin, Get<FieldView>().fldSelectorOrigin })
				for (int i = 0; i < 16; i++) Add(o, "Dot" + i, typeof(RectTransform));
			Get<HawkEyeCutScene>().cameraGO.AddComponent<Camera>();
			foreach (var c in root.GetComponentsInChildren<CutScene>(true)) if (c.GetType().GetField("cam")?.GetValue(c) is GameObject g) g.AddComponent<Camera>();
			Get<HawkEyeCutScene>().lineRenderer.gameObject.AddComponent<MeshRenderer>();
			var ww = Get<WagonWheelCutScene>();
			ww.enabled = false;	// its Start draws the over just bowled: the umpire starts it with that over's Hawk-Eye
			Add(ww.WagonWheelHawkEye.AddComponent<LineRenderer>().gameObject, "Ball", typeof(MeshRenderer));	// its first line, with the ball
			foreach (var g in new[] { Get<LoadGameScenes>().pitchType, Get<LoadGameScenes>().stadiumType, Get<LoadGameScenes>().weatherType }) g.AddComponent<UnityEngine.UI.Image>();
			// the score cards' rows: eleven a page, each batting row with its eight texts
			foreach (var d in root.GetComponentsInChildren<BattingScoreCardInningData>(true)) Array.Resize(ref d.playerSCItem, 11);
			foreach (var d in root.GetComponentsInChildren<BowlingScoreCardInningData>(true)) Array.Resize(ref d.playerSCItem, 11);
			foreach (var s in root.GetComponentsInChildren<BattingScoreCardItem>(true)) for (int k = 0; k < 8; k++) Add(s.gameObject, "Text" + k, typeof(UnityEngine.UI.Text));
			foreach (var s in root.GetComponentsInChildren<BattingScoreCardItem>(true).Concat<Component>(root.GetComponentsInChildren<BowlingScoreCardItem>(true))) s.gameObject.AddComponent<RectTransform>();
			// the player's buttons on the squad screen and the score cards, each shown with its panel
			var lgs = Get<LoadGameScenes>();
			lgs.yourTeamName.AddComponent<UnityEngine.UI.Text>();
			lgs.battinsSelectionNextBtn.onClick.AddListener(lgs.battingSquadGone);
			lgs.battinsSelectionNextBtn.name = "SquadNext";
			lgs.battinsSelectionNextBtn.transform.SetParent(Get<BatSelectionCutscene>().animatorBattingSquard.transform);
			Button(Get<BattingScorecard>().animator, "ScoreCardNext", Get<BattingScorecard>().nextButton);
			Button(Get<BowlingScoreCard>().animator, "ScoreCardNext", Get<BowlingScoreCard>().nextButton);
			Get<PauseMenu>().gameObject.AddComponent<CanvasGroup>();
			// the tutorial's hints, each hidden under the tutorial manager until its step shows it
			var tm = Get<TutorialManager>();
			foreach (var f in typeof(TutorialManager).GetFields()) if (f.GetValue(tm) is GameObject g) { g.transform.SetParent(tm.transform); g.SetActive(false); }
			tm.speedSelectionInfo.transform.SetParent(tm.transform);
			tm.speedSelectionInfo.alpha = 0;
			Add(root, "FadeOut", typeof(UnityEngine.UI.Image)).gameObject.AddComponent<FadeOutOnAwake>();	// the scene's fade in, run again at the tutorial's innings break
			ScreenButtons(root);
			Get<ShadowMaker>().gameObject.AddComponent<MeshRenderer>();
			foreach (var p in PlayerGOholder.pp.yourPlayers.Concat(PlayerGOholder.pp.oppPlayers))	// each player's blob shadow, put under the batsman's feet
				if (!p.GetComponentInChildren<ShadowMaker>(true)) Add(p.gameObject, "Shadow", typeof(ShadowMaker)).gameObject.AddComponent<MeshRenderer>();
			Get<CommentryAudio>().gameObject.AddComponent<AudioSource>();
			foreach (var f in typeof(CommentrySoundPack).GetFields()) foreach (var c in f.GetValue(Get<CommentrySoundPack>()) as AudioClip[] ?? new AudioClip[0]) c.length = 1.5f;	// spoken lines
			Get<BowlingUser>().leftSideSelector.AddComponent<Animator>();
			Get<BowlingUser>().rightSideSelector.AddComponent<Animator>();
			Get<BowlingUser>().ballRectTransform.gameObject.AddComponent<UnityEngine.UI.Image>();
			DeliveryObjects(root);
			Get<BallDeliverer>().ball.gameObject.AddComponent<RecordElement>();	// the replay's recorded objects: the ball, and each player's model (his prefab's)
			root.SetActive(true);
		}

		// the buttons of the pause menu, the auto-play screen, the innings' and the match's summaries and the dialog, each named after the
		// method that it calls and shown with its panel
		static void ScreenButtons(GameObject root)
		{
			T Get<T>() => root.GetComponentsInChildren<T>(true)[0];
			void In(GameObject parent, params GameObject[] gs) { foreach (var g in gs) g.transform.SetParent(parent.transform); }
			void On(GameObject parent, params UnityAction[] clicks) { foreach (var c in clicks) Button(parent.transform, c.Method.Name, c); }
			var pm = Get<PauseMenu>();
			In(pm.pausePanel, pm.simulationBtnGrp);
			In(pm.simulationBtnGrp, pm.autoPlayButtonGO, pm.declareButtonGO);
			On(pm.pausePanel, pm.resumeBtn, pm.restartBtn, pm.toggleCameraBtn, pm.saveAndQuitBtn, pm.mainMenuBtn, pm.showBattingScreCardBtn, pm.showBowlingScoreCardBtn, pm.returnFromSubScreen);
			On(pm.autoPlayButtonGO, pm.autoPlayBtn);
			On(pm.declareButtonGO, pm.declareBtn);
			var ap = Get<AutoPlayScreen>();
			In(ap.parentPanel, ap.autoPlay10ButtonGO, ap.autoPlayDayButtonGO);
			On(ap.autoPlay10ButtonGO, ap.autoPlay10Button);
			On(ap.autoPlayDayButtonGO, ap.autoPlayDayButton);
			On(ap.parentPanel, ap.backButton);
			ap.parentPanel.SetActive(false);
			foreach (var s in root.GetComponentsInChildren<InningSummary>(true))	// the innings' summary, and the day's with a Test's break
			{
				In(s.screenPanel, s.nextButtonGO, s.homeBtnGO, s.timerPanel);
				On(s.nextButtonGO, s.nextButton);
				On(s.homeBtnGO, s.homeBtn);
				On(s.timerPanel, s.resmueNowBtn);
			}
			var ms = Get<MatchSummary>();
			In(ms.screenPanel, ms.nextButtonGO);
			On(ms.nextButtonGO, ms.nextButton);
			In(ms.gameObject, ms.tutorialComplete);	// the tutorial's end, shown in place of the summary: its button back to the menu
			ms.tutorialComplete.SetActive(false);
			On(ms.tutorialComplete, ms.nextButton);
			var modal = Get<ModalPanel>();	// as the menu's: yes, no and close inside the dialog, each with its label
			foreach (var (b, t) in new[] { (modal.yesButton, modal.yesButtonText), (modal.noButton, modal.noButtonText), (modal.closeButton, null) })
			{
				b.transform.SetParent(modal.modalPanelObject.transform);
				t?.transform.SetParent(b.transform);
			}
			modal.modalPanelObject.SetActive(false);
		}

		// the scene's links: a field of one of the game's components names the scene's single manager of that type, else its own child
		// object holding one; an empty list of them gets eleven (clips, texts), two of the game's own (flags' score cards), four below
		static void Wire(GameObject root)
		{
			var all = new List<MonoBehaviour>(root.GetComponentsInChildren<MonoBehaviour>(true));
			bool Part(Type t) => typeof(UnityEngine.Object).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Player) && t != typeof(Transform)
				&& (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject) || t.GetConstructor(Type.EmptyTypes) != null);
			UnityEngine.Object New(Component c, string name, Type t)
			{
				if (t == typeof(GameObject)) return Add(c.gameObject, name, typeof(RectTransform)).gameObject;
				if (!typeof(Component).IsAssignableFrom(t)) return (UnityEngine.Object)Activator.CreateInstance(t);
				Component v = t.Assembly == game && t.GetFields(BindingFlags.Static | BindingFlags.Public).Any(s => s.FieldType == t) ? all.Find(t.IsInstanceOfType) : null;
				if (v == null && (v = Add(c.gameObject, name, t)) is MonoBehaviour m) all.Add(m);
				return v;
			}
			for (int i = 0, top = all.Count; i < all.Count; i++)
			{
				var c = all[i];
				if (c.GetType().Assembly == game)
					foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					{
						var t = f.FieldType;
						if (t.IsArray && Part(t.GetElementType()) && ((Array)f.GetValue(c))?.Length == 0)
						{
							var a = Array.CreateInstance(t.GetElementType(), i >= top ? 4 : t.GetElementType().Assembly == game ? 2 : 11);
							for (int k = 0; k < a.Length; k++) a.SetValue(New(c, f.Name + k, t.GetElementType()), k);
							f.SetValue(c, a);
						}
						else if (t.Assembly == game && Part(t) && (UnityEngine.Object)f.GetValue(c) == null) f.SetValue(c, New(c, f.Name, t));
					}
			}
		}

		static Component Add(GameObject parent, string name, Type t)
		{
			var g = new GameObject(name);
			g.transform.SetParent(parent.transform);
			return g.AddComponent(t);
		}
	}
}
