using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	// The main menu's store, coins and platform services, as the scene holds them.
	public static partial class Scenes
	{
		static void StoreObjects(GameObject canvas, LoadGameMenu menu)
		{
			new GameObject("CoinManagement").AddComponent<CoinManagement>();
			var note = canvas.GetComponentInChildren<NotificationMessage>(true);
			Add<Animator>(note.gameObject, "Message").gameObject.AddComponent<Text>();
			note.cachedMessage = new List<string>();
			note.gameObject.AddComponent<MpInAppNotification>();
			var store = new GameObject("StoreManager");
			store.AddComponent<IAPStoreManager>().storeDataConfig = new[] {
				new StoreDataConfig(0, "Pouch", 1000, "com.nordaro.beltarix.rcbepic.coin4"),
				new StoreDataConfig(1, "Bag", 2500, "com.nordaro.beltarix.rcbepic.coin5"),
				new StoreDataConfig(2, "Chest", 6000, "com.nordaro.beltarix.rcbepic.coin6") };
			var sm = store.AddComponent<StoreManager>();
			// Google Play Games: signing in, its leaderboard and achievements
			new GameObject("PlayServices").AddComponent<PlayServicesScript>();
			var play = Add<PlayServicesPanel>(menu.mainmenuAnim.gameObject, "PlayServicesPanel");
			play.signInGo = Button(play, "SignIn", play.signInBtn).gameObject;
			play.signOutGo = Button(play, "SignOut", play.logOutBtn).gameObject;
			Button(play, "Leaderboard", play.leaderboardBtn);
			Button(play, "Achievements", play.achievementBtn);

			// the store: its inventory tab (the offline coins) first, the coin packs' tab beside it
			Button(menu.mainmenuAnim, "Store", menu.LoadStore);
			menu.offerWallGO = Button(menu.mainmenuAnim, "OfferWall", menu.onClickOfferWall).gameObject;
			var screen = menu.storeScreenAnim = Add<Animator>(canvas, "StoreScreen");
			menu.storeScreen = screen.gameObject;
			menu.buyInventoryScreenGo = Add<InventoryManagement>(screen.gameObject, "Inventory").gameObject;
			var item = Engine.Prefab("StoreItem");
			var pack = item.AddComponent<IAPStoreItem>();
			pack.texts = new[] { Add<Text>(item, "PackName"), Add<Text>(item, "Coins") };
			pack.buyButton = Add<Button>(item, "Buy");
			var packs = Add<StoreScrollView>(screen.gameObject, "CoinPacks");
			menu.buyCoinScreenGo = packs.gameObject;
			packs.storeItem = item;
			packs.coinImages = new Sprite[3];
			packs.horizontalLayout.transform.SetParent(packs.transform);
			packs.walletText = Add<Text>(packs.gameObject, "Wallet");
			Button(screen, "InventoryTab", sm.loadBuyInventoryScreen);
			Button(screen, "CoinsTab", sm.loadBuyCoinsScreen);
			sm.noAdsButton = Button(screen, "NoAds", sm.buyNoAds).gameObject;

			// free coins, offered on the main menu and in the store: Facebook's sign-in, then its share and invite (signed out, only sign-in takes a press)
			new GameObject("MyFBConsole").AddComponent<MyFBConsole>();
			var free = Add<FreeCoinsPanel>(canvas, "FreeCoinsPanel");
			foreach (var (g, text, name, click) in new (GameObject, Text, string, UnityEngine.Events.UnityAction)[] {
				(free.fbLoginBtn, free.fbLoginBtnText, "FBLogin", free.FBLoginBtn), (free.fbLoginBtn2, null, "FBLogin2", free.FBLoginBtn),
				(free.fbInviteBtn, free.fbInviteBtnText, "FBInvite", free.FBInviteBtn), (free.fbInviteBtn2, null, "FBInvite2", free.FBInviteBtn),
				(free.fbShareBtn, free.fbShareBtnText, "FBShare", () => free.FBShareBtn("FreeCoins")), (free.fbShareBtn2, null, "FBShare2", () => free.FBShareBtn("FreeCoins")) })
			{
				g.name = name;
				g.transform.SetParent(free.transform);
				g.AddComponent<Button>().onClick.AddListener(click);
				text?.transform.SetParent(g.transform);
			}
			Button(free, "FreeCoinsBack", free.backBtn);
			free.gameObject.SetActive(false);
			Button(menu.mainmenuAnim, "FreeCoins", free.Show);
			sm.freeCoinsPanel = free.gameObject;
			Button(screen, "GetFreeCoins", sm.getFreeCoinsBtn);
		}
	}
}
