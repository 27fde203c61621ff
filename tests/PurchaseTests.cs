/*
 * Drives the bonus menu's purchases through Unibiller. An unpaid purchase fails with an alert. A
 * purchase recorded with RecordPaidPurchaseForTests succeeds and unlocks packs or turns ads off.
 * Restore unlocks only what was paid, and offline or cancelled attempts change nothing.
 * OpenBonusMenu builds the scene by hand and wires every click controller to the same alert and
 * menu, so a tap goes from a button through the menu to the store and back to the alert.
 */
using System;
using System.Reflection;
using EscapeEngine;
using EscapeEngine.UILogic;
using UnityEngine;
using Xunit;

/// <summary>
/// The bonus menu's purchases on the unpaid billing stand-in, restore, and the alerts.
/// </summary>
public class PurchaseTests : GameTest
{
	BonusMenuController menu;
	AlertUIController alert;
	PackUIController pack1, pack2;
	GameObject allIn;

	/// <summary>The UI root (with the child the blackout goes under) and an alert, as a menu scene holds them.</summary>
	public static AlertUIController NewAlert()
	{
		Make<Camera>().transform.parent = new GameObject("UI Root", typeof(UIRoot)).transform;
		AlertUIController alert = Make<AlertUIController>("Alert");
		Set(alert, "resultCaption", Make<UILabel>());
		Set(alert, "text", Make<UILabel>());
		Set(alert, "background", Make<UISprite>());
		return alert;
	}

	public static string Caption(AlertUIController alert) => ((UILabel)Get(alert, "resultCaption")).text;

	// The game is running (started in StartMenu); the player opens the BonusMenu scene.
	void OpenBonusMenu()
	{
		// Reading the instance makes the game manager exist before BonusMenu is loaded.
		_ = GameManager.Instance;
		Application.LoadLevel("BonusMenu");
		UnityHost.RunFrames(1);
		alert = NewAlert();
		menu = Make<BonusMenuController>();
		// The packs are made after the alert and the menu, because Pack copies both into its click
		// controller when it builds it.
		pack1 = Pack(PurchaseIDType.Pack1);
		pack2 = Pack(PurchaseIDType.Pack2);
		allIn = new GameObject("AllIn", typeof(AllInPackageUIController), typeof(AllInPackageUIClickController));
		AllInPackageUIClickController click = allIn.GetComponent<AllInPackageUIClickController>();
		click.allIntUIController = allIn.GetComponent<AllInPackageUIController>();
		click.alert = alert;
		click.bonusMenu = menu;
		Set(menu, "alert", alert);
		Set(menu, "pack1Item", pack1);
		Set(menu, "pack2Item", pack2);
		// The menu and the all-in click controller must refer to the same AllInPackageUIController
		// instance.
		Set(menu, "allInPackage", click.allIntUIController);
		Set(menu, "adButtonLabel", Make<UILabel>());
		// One more frame lets the controllers start with every field set.
		UnityHost.RunFrames(1);
	}

	PackUIController Pack(PurchaseIDType type)
	{
		GameObject go = new GameObject(type.ToString(), typeof(UIButton), typeof(PackUIController), typeof(PackUIClickController));
		PackUIController pack = go.GetComponent<PackUIController>();
		pack.frame = Make<UISprite>();
		pack.packImage = Make<UISprite>();
		pack.caption = Make<UILabel>();
		pack.purchaseType = type;
		PackUIClickController click = go.GetComponent<PackUIClickController>();
		click.pUIController = pack;
		click.alert = alert;
		click.bonusMenu = menu;
		return pack;
	}

	static bool PackOpen(int index) => PackConfigManager.Instance.GetPackByIndex(index).IsPackOpen;

	[Fact]
	public void PackOneFailsUnpaidThenUnlocksWhenPaidAndOpensItsLevels()
	{
		OpenBonusMenu();
		// An unpaid tap shows the failure caption with the blackout on and leaves the pack locked.
		UnityHost.Tap(pack1.gameObject);
		Assert.Equal(Localization.Get("purchase_wrong"), Caption(alert));
		Assert.True(GameObject.Find("Blackout").GetComponent<UISprite>().enabled);
		Assert.False(PackOpen(1));
		Assert.Equal(UIPackState.pack_Lock, pack1.GetPackState());
		// Tapping the alert closes it.
		UnityHost.Tap(alert.gameObject);
		Assert.False(alert.gameObject.activeSelf);

		// From here the store treats bonuspack1 as paid, so the same tap succeeds and unlocks only
		// pack one.
		Unibiller.RecordPaidPurchaseForTests("bonuspack1");
		UnityHost.Tap(pack1.gameObject);
		Assert.Equal(Localization.Get("purchase_success"), Caption(alert));
		Assert.Equal(Localization.Get("alert_you_just_bought_bonus_pack1"), ((UILabel)Get(alert, "text")).text);
		Assert.True(PackOpen(1));
		Assert.False(PackOpen(2));
		Assert.Equal(UIPackState.pack_Purchased, pack1.GetPackState());
		Assert.Equal(UIPackState.pack_Lock, pack2.GetPackState());

		// A purchased pack's tap no longer buys anything: it loads the level menu with a forced
		// start index.
		UnityHost.Tap(pack1.gameObject);
		Assert.Equal("SelectLevelMenu", Application.loadedLevelName);
		Assert.Equal(9, GameManager.Instance.forcedUIStartLevelIndex);
	}

	[Theory]
	[InlineData("removeads")]
	[InlineData("allinpackage")]
	public void RemoveAdsAndAllInTurnAdsOffOnlyWhenPaid(string product)
	{
		OpenBonusMenu();
		// removeads goes through the menu's button and allinpackage through a tap on its object,
		// so one body covers both products.
		Action buy = product == "removeads" ? menu.OnRemoveAdsButtonClick : () => UnityHost.Tap(allIn);
		buy();
		Assert.Equal(Localization.Get("purchase_wrong"), Caption(alert));
		Assert.True(GameManager.Instance.bIsAdsEnabled);

		Unibiller.RecordPaidPurchaseForTests(product);
		buy();
		Assert.Equal(Localization.Get("purchase_success"), Caption(alert));
		Assert.False(GameManager.Instance.bIsAdsEnabled);
		// Only allinpackage opens both packs; removeads turns the ads off and leaves the packs
		// alone.
		Assert.Equal(product == "allinpackage", PackOpen(1) && PackOpen(2));
		Assert.Equal(product == "allinpackage" ? UIPackageInState.packageIn_Purchased : UIPackageInState.packageIn_Lock,
			allIn.GetComponent<AllInPackageUIController>().GetPackageInState());
	}

	[Fact]
	public void RestoreUnlocksOnlyWhatWasPaidThenClosesTheAlert()
	{
		OpenBonusMenu();
		// With nothing paid, restore ends and closes its alert within 30 frames, leaving pack two
		// closed and the ads on.
		menu.OnRestoreButtonClick();
		UnityHost.RunFrames(30);
		Assert.False(alert.gameObject.activeSelf);
		Assert.False(PackOpen(2));
		Assert.True(GameManager.Instance.bIsAdsEnabled);

		Unibiller.RecordPaidPurchaseForTests("bonuspack2");
		Unibiller.RecordPaidPurchaseForTests("removeads");
		menu.OnRestoreButtonClick();
		// While restore runs, the alert shows the loading caption.
		Assert.Equal(Localization.Get("loading"), Caption(alert));
		UnityHost.RunFrames(30);
		Assert.False(alert.gameObject.activeSelf);
		// Restore opens pack two and turns the ads off, but leaves pack one closed because it was
		// never paid.
		Assert.False(PackOpen(1));
		Assert.Equal(UIPackState.pack_Purchased, pack2.GetPackState());
		Assert.False(GameManager.Instance.bIsAdsEnabled);
	}

	[Fact]
	public void OfflineEveryButtonShowsTheInternetErrorAndBuysNothing()
	{
		OpenBonusMenu();
		Unibiller.RecordPaidPurchaseForTests("bonuspack1");
		// Pack one is recorded as paid before going offline, so its staying closed shows that
		// nothing was bought.
		Application.internetReachability = NetworkReachability.NotReachable;
		UnityHost.RunFrames(1);
		foreach (Action tap in new Action[] { () => UnityHost.Tap(pack1.gameObject), () => UnityHost.Tap(allIn), menu.OnRemoveAdsButtonClick, menu.OnRestoreButtonClick })
		{
			// Tapping the alert first closes the previous one, so each button's own caption is the
			// one read.
			UnityHost.Tap(alert.gameObject);
			tap();
			Assert.Equal(Localization.Get("internet_is_not_available"), Caption(alert));
		}
		Assert.False(PackOpen(1));
	}

	[Fact]
	public void CancelledPurchaseClosesTheAlert()
	{
		// The store answers with its dialog closed by the player: the cancel comes before the failure.
		FieldInfo cancelled = typeof(Unibiller).GetField("onPurchaseCancelled", BindingFlags.NonPublic | BindingFlags.Static);
		// The cancel callback is read from the private static field inside the handler, so
		// whatever Unibiller holds when the failure arrives receives it.
		Unibiller.onPurchaseFailed += item => ((Action<PurchasableItem>)cancelled.GetValue(null))(item);
		OpenBonusMenu();
		UnityHost.Tap(pack2.gameObject);
		Assert.False(alert.gameObject.activeSelf);
		Assert.False(PackOpen(2));
	}
}
