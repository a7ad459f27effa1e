/*
 * Checks the coin shop against the test billing store: listing products, buying, restoring, the
 * link reward and promo codes. StartMainMenu registers a main menu scene holding the coin shop
 * built by BuildCoinShop and brings it in. Open and Reopen toggle the menu through its
 * UIController and step frames so the store's answer arrives. Products are listed or marked paid
 * through InAppBilling before a tap. Outcomes are read from the grid's rows, the player's coins
 * and items, and the last alert shown. Restarting TestGame on the same data folder checks what was
 * saved.
 */
using UnityEngine;
using Xunit;

public class CoinShopTests
{

	/// <summary>
	/// A row prefab; a child named after its kind tells the rows apart.
	/// </summary>
	static T Row<T>(string kind) where T : IAPShopEntry
	{
		GameObject prefab = TestGame.RegisterPrefab("CoinShop/" + kind);
		// Rows are told apart later by this marker child, for example grid.Find("11/BestValue").
		TestGame.Child(prefab, kind);
		T row = prefab.AddComponent<T>();
		row.priceLabel = TestGame.Child(prefab, "Price").AddComponent<UILabel>();
		row.iconSprite = TestGame.Child(prefab, "Icon").AddComponent<UISprite>();
		return row;
	}

	static CoinShopEntry CoinRow(string kind)
	{
		CoinShopEntry row = Row<CoinShopEntry>(kind);
		row.coinsLabel = TestGame.Child(row.gameObject, "Coins").AddComponent<UILabel>();
		return row;
	}

	/// <summary>
	/// The store manager and the coin shop with its rows, link, restore and promo-code parts, as a
	/// scene file holds them under its menus' parent.
	/// </summary>
	internal static CoinShopMenu BuildCoinShop(GameObject ui)
	{
		ui.AddComponent<IAPManager>();
		CoinShopMenu shop = TestGame.Child(ui, "CoinShop").AddComponent<CoinShopMenu>();
		shop.loadingAnimation = TestGame.Child(shop.gameObject, "Loading");
		shop.coinShopEntryGrid = TestGame.Child(shop.gameObject, "Grid").AddComponent<Grid>();
		shop.draggablePanel = shop.coinShopEntryGrid.gameObject.AddComponent<UIDraggablePanel>();
		shop.coinShopEntryPrefab = CoinRow("Plain");
		shop.coinShopBestValueEntryPrefab = CoinRow("BestValue");
		shop.coinShopExlusiveRewardEntryPrefab = CoinRow("Bundle");
		shop.coinShopExlusiveRewardEntryPrefab.exclusiveBanner = TestGame.Child(shop.coinShopExlusiveRewardEntryPrefab.gameObject, "Banner");
		// The powerup row has no coins label but does have name and description labels.
		shop.powerupShopEntryPrefab = Row<PowerupShopEntry>("Powerup");
		shop.powerupShopEntryPrefab.nameLabel = TestGame.Child(shop.powerupShopEntryPrefab.gameObject, "Name").AddComponent<UILabel>();
		shop.powerupShopEntryPrefab.descriptionLabel = TestGame.Child(shop.powerupShopEntryPrefab.gameObject, "Text").AddComponent<UILabel>();
		CoinShopLinkRewradEntry link = TestGame.Child(shop.coinShopEntryGrid.gameObject, "Link").AddComponent<CoinShopLinkRewradEntry>();
		link.coinLabel = TestGame.Child(link.gameObject, "Coins").AddComponent<UILabel>();
		RestoreShopEntry restore = TestGame.Child(shop.coinShopEntryGrid.gameObject, "Restore").AddComponent<RestoreShopEntry>();
		// The restore row is bound to item 1015, which the restore test expects to own afterwards.
		restore.powerupDescriptionId = 1015;
		restore.nameLabel = TestGame.Child(restore.gameObject, "Name").AddComponent<UILabel>();
		restore.iconSprite = TestGame.Child(restore.gameObject, "Icon").AddComponent<UISprite>();
		// The link and restore rows stay hidden while loading and show once the store answers.
		shop.linkedEntries = new GameObject[] {link.gameObject, restore.gameObject};
		ClaimPromocodeButton claim = TestGame.Child(shop.gameObject, "Claim").AddComponent<ClaimPromocodeButton>();
		claim.promocodeInput = TestGame.Child(shop.gameObject, "Code").AddComponent<UIInput>();
		return shop;
	}

	/// <summary>
	/// The store lists these products, each at 0.99 USD.
	/// </summary>
	internal static void ListProducts(params string[] skuIds)
	{
		foreach (string skuId in skuIds)
			InAppBilling.AddProduct(skuId, skuId, 0.99, "USD");
	}

	/// <summary>
	/// Starts the game with the main menu scene as its file would hold it (the menus and the coin
	/// shop) and brings it in; the coin shop is still closed.
	/// </summary>
	static CoinShopMenu StartMainMenu(string dataPath)
	{
		TestGame.Reset(dataPath);
		GameObject scene = TestGame.RegisterPrefab("Scenes/MainMenuScene");
		UIController ui = scene.AddComponent<UIController>();
		ui.bgFadePanel = TestGame.Child(scene, "BgFade").AddComponent<UIPanel>();
		ui.defaultMenu = TestGame.Child(scene, "MainMenu").AddComponent<MenuBase>();
		BuildCoinShop(scene);

		// Three frames give the scene time to bring in its menus before the shop is looked up,
		// including inactive objects.
		TestGame.Launch();
		MainController.instance.SetRootScene("Scenes/MainMenuScene");
		EngineHost.Step(3);
		return MainController.instance.GetComponentInChildren<CoinShopMenu>(true);
	}

	/// <summary>
	/// Opens the coin shop; the rows come with the store's answer and start the frame after.
	/// </summary>
	static void Open(CoinShopMenu shop)
	{
		shop.uiController.ActivateMenu(shop);
		// Two frames: one for the store's answer, one for the new rows to start.
		EngineHost.Step(2);
	}

	static void Reopen(CoinShopMenu shop)
	{
		// Closing first makes activation run again, so the rows are rebuilt from a fresh request.
		shop.uiController.DeactivateMenu(shop);
		Open(shop);
	}

	static void Tap(Component target)
	{
		UICamera.Notify(target.gameObject, "OnClick", null);
	}

	static string LastAlert()
	{
		// The newest alert's message, or null when none has been shown.
		return EtceteraStandIn.alerts.Count > 0 ? EtceteraStandIn.alerts[EtceteraStandIn.alerts.Count - 1].message : null;
	}

	static void AssertNoException()
	{
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void CoinShopListsTheStoreProductsOrTheStoreAlert()
	{
		CoinShopMenu shop = StartMainMenu(TestGame.NewDataFolder());
		ListProducts("coins_small", "coins_huge", "fish_doubler");
		InAppBilling.AddProduct("coins_large", "150,000 Fish", 4.99, "EUR");
		shop.uiController.ActivateMenu(shop);
		// Activation alone shows the loading animation and hides the linked rows until the store
		// answers a frame later.
		Assert.True(shop.loadingAnimation.activeSelf);
		Assert.False(shop.linkedEntries[0].activeSelf);

		EngineHost.Step();
		Assert.False(shop.loadingAnimation.activeSelf);
		Assert.True(shop.linkedEntries[0].activeSelf);
		Transform grid = shop.coinShopEntryGrid.transform;
		string[] kinds = {"Plain", "BestValue", "Bundle", "Powerup"};
		for (int i = 0; i < kinds.Length; i++)
			Assert.NotNull(grid.Find((10 + i) + "/" + kinds[i]));
		Assert.Null(grid.Find("14"));
		CoinShopEntry bestValue = grid.Find("11").GetComponent<CoinShopEntry>();
		Assert.Equal("4.99 EUR", bestValue.priceLabel.text);
		// The coin count comes from the product title with its grouping comma removed: "150,000
		// Fish" gives 150000.
		Assert.Equal("150000", bestValue.coinsLabel.text);
		Assert.Equal("coinpack_large", bestValue.iconSprite.spriteName);
		Assert.Equal("0.99 USD", grid.Find("10").GetComponent<CoinShopEntry>().priceLabel.text);
		// The bundle row shows its exclusive banner while its extra item is not owned.
		Assert.True(grid.Find("12/Banner").gameObject.activeSelf);
		Assert.Equal("Fish Doubler", grid.Find("13").GetComponent<PowerupShopEntry>().nameLabel.text);
		Assert.Empty(EtceteraStandIn.alerts);

		// With product requests failing, the reopened shop lists no rows and alerts the store
		// message instead.
		InAppBilling.failProductRequests = true;
		Reopen(shop);
		Assert.Null(grid.Find("10"));
		Assert.Equal("There is a problem accessing the store. Please try again later.", LastAlert());
		AssertNoException();
	}

	[Fact]
	public void BuyAddsOnlyWhatWasPaidAndSaves()
	{
		string dataPath = TestGame.NewDataFolder();
		CoinShopMenu shop = StartMainMenu(dataPath);
		ListProducts("coins_large", "coins_huge");
		// With fadeBackground set, the loading fade is expected to come in front of the shop
		// during a purchase.
		shop.fadeBackground = true;
		Open(shop);
		LocalPlayer player = MainController.instance.localPlayer;
		int coins = player.coins;
		Transform bundle = shop.coinShopEntryGrid.transform.Find("11");
		Transform fade = shop.uiController.bgFadePanel.transform;

		// The loading fade covers the shop (lower Z is in front), then goes back behind it.
		Tap(bundle);
		Assert.True(shop.uiController.isLoading);
		// Lower Z is in front, so the fade's smaller Z means it covers the shop while loading.
		Assert.True(fade.position.z < shop.transform.position.z);
		EngineHost.Step();
		Assert.False(shop.uiController.isLoading);
		Assert.True(fade.gameObject.activeSelf && shop.transform.position.z < fade.position.z);
		// An unpaid purchase ends loading but adds nothing and shows no alert.
		Assert.Equal(coins, player.coins);
		Assert.False(player.OwnsItem(2006));
		Assert.Empty(EtceteraStandIn.alerts);

		InAppBilling.MarkPaid("coins_huge");
		Tap(bundle);
		EngineHost.Step();
		Assert.False(shop.uiController.isLoading);
		// Once the bundle is paid, its 400000 coins and item 2006 are added. With the extra item
		// owned, the banner hides.
		Assert.Equal(coins + 400000, player.coins);
		Assert.True(player.OwnsItem(2006));
		Assert.False(bundle.Find("Banner").gameObject.activeSelf);
		Assert.Equal("Thank you!", EtceteraStandIn.alerts[0].title);
		Assert.Equal("400,000 Fish has been added.", LastAlert());

		// Buying row 10, the coins_large product, is what sets the purchasedBestValueCoins pref.
		Assert.False(Prefs.GetBool("purchasedBestValueCoins", false));
		InAppBilling.MarkPaid("coins_large");
		Tap(shop.coinShopEntryGrid.transform.Find("10"));
		EngineHost.Step();
		Assert.True(Prefs.GetBool("purchasedBestValueCoins", false));
		AssertNoException();

		player = TestGame.Start(dataPath).localPlayer;
		// Both purchases were saved: 400000 from the bundle plus 150000 from coins_large makes
		// 550000.
		Assert.Equal(coins + 550000, player.coins);
		Assert.True(player.OwnsItem(2006));
	}

	[Fact]
	public void RestoreGivesBackWhatWasPaidAndHidesItsRow()
	{
		CoinShopMenu shop = StartMainMenu(TestGame.NewDataFolder());
		// Re-enters the main menu scene twice more before the test, so the shop is fetched again
		// from the latest load.
		for (int visit = 0; visit < 2; visit++)
		{
			MainController.instance.SetRootScene("Scenes/IntroScene");
			EngineHost.Step();
			MainController.instance.SetRootScene("Scenes/MainMenuScene");
			EngineHost.Step(3);
		}
		shop = MainController.instance.GetComponentInChildren<CoinShopMenu>(true);
		InAppBilling.MarkPaid("fish_doubler");
		Open(shop);
		RestoreShopEntry restore = shop.GetComponentInChildren<RestoreShopEntry>(true);
		Assert.True(restore.gameObject.activeSelf);
		// The row is shown for a paid but unowned product, and its label names what it restores.
		Assert.Equal("Restore Fish Doubler", restore.nameLabel.text);

		Tap(restore);
		Assert.True(shop.uiController.isLoading);
		EngineHost.Step();
		Assert.False(shop.uiController.isLoading);
		Assert.True(MainController.instance.localPlayer.OwnsItem(1015));
		// Restoring gives item 1015 back, hides the row and logs one success event.
		Assert.False(restore.gameObject.activeSelf);
		Assert.Single(EngineHost.log, l => l == "Analytics event: RestorePurchaseSucceeded");

		Reopen(shop);
		Assert.False(restore.gameObject.activeSelf);
		AssertNoException();
	}

	[Fact]
	public void LinkRewardAddsCoinsOnceAndHidesOnReturn()
	{
		CoinShopMenu shop = StartMainMenu(TestGame.NewDataFolder());
		Open(shop);
		CoinShopLinkRewradEntry link = shop.GetComponentInChildren<CoinShopLinkRewradEntry>(true);
		Assert.Equal("1000", link.coinLabel.text);
		int coins = MainController.instance.localPlayer.coins;

		Tap(link);
		// A second tap adds no more coins and opens no second link; the row stays visible
		// meanwhile.
		Tap(link);
		Assert.Equal(coins + 1000, MainController.instance.localPlayer.coins);
		Assert.Equal(new[] {link.link}, EngineHost.openedUrls);
		Assert.True(link.gameObject.activeSelf);

		// Pausing and resuming the app, as happens on returning from the link, shows the reward
		// alert and hides the row.
		EngineHost.PauseApplication(true);
		EngineHost.PauseApplication(false);
		Assert.Equal("1000 fish have been added.", LastAlert());
		Assert.False(link.gameObject.activeSelf);

		Reopen(shop);
		Assert.False(link.gameObject.activeSelf);
		AssertNoException();
	}

	[Fact]
	public void PromoCodeIsClaimedFromTheServerOnce()
	{
		string dataPath = TestGame.NewDataFolder();
		CoinShopMenu shop = StartMainMenu(dataPath);
		Open(shop);
		ClaimPromocodeButton claim = shop.GetComponentInChildren<ClaimPromocodeButton>(true);
		Tap(claim);
		EngineHost.Step();
		// An empty code is ignored, with no request and no alert.
		Assert.Empty(EtceteraStandIn.alerts);

		claim.promocodeInput.text = "spring";
		Tap(claim);
		EngineHost.Step(2);
		// With no server registered, the request fails and the connection alert appears.
		Assert.Equal("Connection failed. Please try again later.", LastAlert());

		EngineHost.RegisterServer("https://promo.example/claim", PromoServer.Claim);
		// Server codes are kept upper case. The lowercase input "spring" still matches, so input
		// is compared without regard to case.
		PromoServer.codes["SPRING"] = 1015;
		claim.promocodeInput.text = "winter";
		Tap(claim);
		EngineHost.Step(2);
		Assert.Equal("This code has already been claimed or has expired.", LastAlert());

		claim.promocodeInput.text = "spring";
		Tap(claim);
		// A claim in progress shows loading; the answer takes two frames.
		Assert.True(shop.uiController.isLoading);
		EngineHost.Step(2);
		Assert.False(shop.uiController.isLoading);
		// A successful claim clears the input, adds the item and names it in the alert.
		Assert.Equal("", claim.promocodeInput.text);
		Assert.True(MainController.instance.localPlayer.OwnsItem(1015));
		Assert.Equal("Fish Doubler has been added.", LastAlert());

		EtceteraStandIn.alerts.Clear();
		claim.promocodeInput.text = "Spring";
		Tap(claim);
		// A claimed code is rejected at once, with no frames stepped, whatever its case.
		Assert.Equal("This code has already been claimed or has expired.", LastAlert());
		AssertNoException();

		LocalPlayer player = TestGame.Start(dataPath).localPlayer;
		Assert.True(player.OwnsItem(1015));
		// The claimed code is saved in item 5301, so it is still refused after a restart.
		Assert.True(((PromoCodesItem)player.FindItem(5301)).IsCodeClaimed("SPRING"));
	}
}
