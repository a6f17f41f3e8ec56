using UnityEngine;
using UnityEngine.UI;

// Scene 1's cross-promotion objects, wired as the scene wires them in the inspector. Blank placeholder art.
static class Promo
{
	// This game's name in the promotion server's list.
	const string GameName = "This Game";

	public static void Build(Transform parent)
	{
		// A root laid out like the canvas: HyperCrossActions keeps itself across scene loads, with the banners
		// panel under it. Created first, so its Awake sets the shared instance before the banner below enables.
		GameObject actionsGO = UI("HyperCrossActions", null, Vector2.zero);
		actionsGO.transform.localScale = parent.lossyScale;
		var actions = actionsGO.AddComponent<HyperCrossActions>();
		actions.downloadOnEnable = true;

		GameObject crossPromo = Panel("CrossPromo", actionsGO.transform);
		actions.crossPromoBanners = crossPromo;
		HideShowGO promoHideShow = crossPromo.AddComponent<HideShowGO>();
		promoHideShow.goToHideOnEscape = crossPromo;
		var promo = crossPromo.AddComponent<HyperCrossPromo>();
		promo.gameName = GameName;
		promo.banners = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject banner = UI("CrossPromoBanner" + i, crossPromo.transform, new Vector2(0, 500 - 500 * i));
			banner.AddComponent<Image>().enabled = false;
			var web = banner.AddComponent<GoToWeb>();
			banner.AddComponent<Button>().onClick.AddListener(web.OpenWebPage);
			promo.banners[i] = banner;
		}
		AddButton(crossPromo.transform, "CrossPromoClose", new Vector2(400, 900)).onClick.AddListener(() => promoHideShow.HideGameObject(crossPromo));
		// The button's own HideShowGO reaches the kept panel through HyperCrossActions.instance: a reloaded scene's
		// copy of the root is destroyed, and Unity skips listeners of destroyed objects.
		Button promoButton = AddButton(parent, "CrossPromoButton", new Vector2(-400, -900));
		promoButton.onClick.AddListener(promoButton.gameObject.AddComponent<HideShowGO>().ShowCrossPromo);

		GameObject moreGames = Panel("MoreGames", parent);
		HideShowGO listHideShow = moreGames.AddComponent<HideShowGO>();
		listHideShow.goToHideOnEscape = moreGames;
		var list = moreGames.AddComponent<HyperCrossList>();
		list.items = new HyperCrossGameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject itemGO = UI("MoreGamesItem" + i, moreGames.transform, new Vector2(0, 600 - 400 * i));
			var item = itemGO.AddComponent<HyperCrossGameObject>();
			item.storeIcon = UI("MoreGamesIcon" + i, itemGO.transform, new Vector2(-350, 0)).AddComponent<HyperCrossGameIcon>();
			GameObject nameGO = UI("MoreGamesName" + i, itemGO.transform, Vector2.zero);
			nameGO.AddComponent<Text>();
			item.gameName = nameGO.AddComponent<HyperCrossGameName>();
			GameObject install = UI("MoreGamesInstall" + i, itemGO.transform, new Vector2(350, 0));
			install.AddComponent<Image>();
			item.installButton = install.AddComponent<HyperCrossInstallButton>();
			list.items[i] = item;
		}
		AddButton(moreGames.transform, "MoreGamesClose", new Vector2(400, 900)).onClick.AddListener(() => listHideShow.HideGameObject(moreGames));
		AddButton(parent, "MoreGamesButton", new Vector2(400, -900)).onClick.AddListener(() => listHideShow.ShowGameObject(moreGames));

		UI("CrossGameBanner", parent, new Vector2(0, -700)).AddComponent<HyperCrossGameBanner>();

		GameObject interstitialGO = UI("Interstitial", parent, Vector2.zero);
		var interstitial = interstitialGO.AddComponent<HyperCrossInterstatial>();
		interstitial.gameName = GameName;
		interstitial.background = UI("InterstitialBackground", interstitialGO.transform, Vector2.zero);
		interstitial.background.AddComponent<Image>();
		GameObject link = UI("InterstitialLink", interstitialGO.transform, new Vector2(0, -600));
		link.AddComponent<Image>();
		interstitial.webPageBtn = link.AddComponent<GoToWeb>();
		link.AddComponent<Button>().onClick.AddListener(interstitial.webPageBtn.OpenWebPage);
		HideShowGO interstitialHideShow = interstitialGO.AddComponent<HideShowGO>();
		interstitialHideShow.goToHideOnEscape = interstitialGO;
		AddButton(interstitialGO.transform, "InterstitialClose", new Vector2(400, 900)).onClick.AddListener(() => interstitialHideShow.HideGameObject(interstitialGO));
	}

	static GameObject UI(string name, Transform parent, Vector2 position)
	{
		var go = new GameObject(name);
		go.AddComponent<RectTransform>().anchoredPosition = position;
		go.transform.SetParent(parent, false);
		return go;
	}

	// A full-screen panel, hidden until a button shows it.
	static GameObject Panel(string name, Transform parent)
	{
		GameObject go = UI(name, parent, Vector2.zero);
		go.AddComponent<Image>();
		go.SetActive(false);
		return go;
	}

	static Button AddButton(Transform parent, string name, Vector2 position)
	{
		GameObject go = UI(name, parent, position);
		go.AddComponent<Image>();
		return go.AddComponent<Button>();
	}
}
