using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using RensaVia.CrossPromotion;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test runs the replacement promotion server on a free loopback port and points WWW at it.
public class CrossPromoTests : IDisposable
{
	const string ThisGameLink = "https://store.example/android/this-game";
	static readonly string Root = FindRoot();
	readonly string redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
	readonly Process server;

	public CrossPromoTests()
	{
		server = Process.Start(new ProcessStartInfo("python3", "stubs/crosspromo/server.py 0")
			{ WorkingDirectory = Root, RedirectStandardOutput = true, RedirectStandardError = true });
		server.BeginErrorReadLine();
		var line = server.StandardOutput.ReadLineAsync();
		if (!line.Wait(10000))
		{
			server.Kill();
			throw new TimeoutException("the promotion server did not start");
		}
		string port = Regex.Match(line.Result, @":(\d+)/").Groups[1].Value;
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "https://crosspromo.example/=http://127.0.0.1:" + port + "/");
		Forget();
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("WWW_REDIRECT", redirect);
		Forget();
		server.Kill();
		server.WaitForExit(5000);
		server.Dispose();
	}

	static string FindRoot()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "stubs", "crosspromo", "server.py"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}

	// Drops the list kept in memory; a fresh launch wipes only the saved one.
	static void Forget()
	{
		CrossPromotionState.games = null;
		CrossPromotionState.lastUpdated = null;
	}

	// The server's list, handed to the game as a fresh cache so the next launch's interstitial reads it.
	static HyperGame[] CacheServerList()
	{
		HyperGame[] games = JsonUtility.FromJson<HyperGames>(File.ReadAllText(Path.Combine(Root, "stubs", "crosspromo", "api", "game", "index.json"))).games;
		CrossPromotionState.games = games;
		CrossPromotionState.lastUpdated = DateTime.Now;
		return games;
	}

	static HyperCrossInterstatial Interstitial() { return UnityEngine.Object.FindObjectsOfType<HyperCrossInterstatial>().Single(); }

	static int Width(Image image) { return image.sprite.texture.width; }

	[Fact]
	public void PromoListBannersAndInstallButtonFollowTheServer()
	{
		Play.Start();
		HyperGame[] games = CrossPromotionState.games;
		Assert.Equal(new[] { "Game A", "This Game", "Game B", "Game C", "Game D" }, games.Select(g => g.name));

		string list = Play.Do("press MoreGamesButton", "wait 0.1", "look", "press MoreGamesInstall2");
		Assert.Contains("MoreGamesName0: Game A", list);
		Assert.Contains("MoreGamesName3: Game C", list);
		Assert.Contains("[open] https://store.example/android/game-b", list);
		Assert.Equal(4, Width(UnityEngine.Object.FindObjectsOfType<HyperCrossList>().Single().items[2].storeIcon.image));
		Play.Do("press MoreGamesClose");

		// Three distinct banners, each image and link of one game, never this game; drawn anew on each opening.
		HyperCrossPromo promo = HyperCrossActions.instance.crossPromoBanners.GetComponent<HyperCrossPromo>();
		for (int opening = 0; opening < 4; opening++)
		{
			string opened = Play.Do("press CrossPromoButton", "wait 0.1", "press CrossPromoBanner0", "press CrossPromoBanner1", "press CrossPromoBanner2", "press CrossPromoClose");
			string[] links = Regex.Matches(opened, @"\[open\] (\S+)").Select(m => m.Groups[1].Value).ToArray();
			Assert.Equal(3, links.Distinct().Count());
			Assert.DoesNotContain(ThisGameLink, links);
			for (int i = 0; i < 3; i++)
				Assert.Equal(games.Single(g => g.androidLink == links[i]).pk + 1, Width(promo.banners[i].GetComponent<Image>()));
		}
	}

	[Fact]
	public async Task TooFewOtherGamesFillOnlyTheBannersThereAreGamesFor()
	{
		// Game A, This Game, Game B: two other games for three banners.
		CrossPromotionState.games = CacheServerList().Take(3).ToArray();
		Play.Start();
		Task<string> opening = Task.Run(() => Play.Do("press CrossPromoButton", "press CrossPromoBanner0", "press CrossPromoBanner1"));
		Assert.Same(opening, await Task.WhenAny(opening, Task.Delay(10000)));
		Assert.Contains("[open] https://store.example/android/game-a", await opening);
		Assert.Contains("[open] https://store.example/android/game-b", await opening);
	}

	[Fact]
	public void TheListIsKeptForADayThenFetchedAgain()
	{
		int downloads = 0;
		CrossPromotionState.CrossPromotionSuccessEvent count = games => downloads++;
		CrossPromotionState.SuccessGamesEvent += count;
		try
		{
			Play.Start();
			Play.Start(fresh: false);
			Assert.Equal(1, downloads);

			// Read back from PlayerPrefs as after a restart.
			Forget();
			Assert.Equal("Game D", CrossPromotionState.games[4].name);
			CrossPromotionState.lastUpdated = DateTime.Now.AddHours(-23);
			Assert.NotNull(CrossPromotionState.games);
			CrossPromotionState.lastUpdated = DateTime.Now.AddHours(-25);
			Assert.Null(CrossPromotionState.games);

			Play.Start(fresh: false);
			Assert.Equal(2, downloads);
			Assert.Equal(5, CrossPromotionState.games.Length);
		}
		finally { CrossPromotionState.SuccessGamesEvent -= count; }
	}

	[Fact]
	public void TheInterstitialPromotesAnotherGame()
	{
		// This game is the only priority game: another promoted game (A or C) is shown instead, image and link alike.
		// The first launch downloads the list, which arrives during the interstitial's one-second wait.
		HyperGame[] games = CacheServerList();
		Forget();
		for (int launch = 0; launch < 4; launch++)
		{
			string opened = Play.Start(fresh: launch == 0) + Play.Do("press InterstitialLink");
			string link = Regex.Match(opened, @"\[open\] (\S+)").Groups[1].Value;
			HyperGame shown = games.Single(g => g.androidLink == link);
			Assert.NotEqual("This Game", shown.name);
			Assert.Equal(1, shown.cross_promotion);
			Assert.Equal(shown.pk + 1, Width(Interstitial().image));
		}
	}

	[Fact]
	public void OfflineFailsTheCallAndTheInterstitialFallsBackToItsSavedImageAndLink()
	{
		string failure = null;
		CrossPromotionState.CrossPromotionFailedEvent failed = error => failure = error;
		CrossPromotionState.FailedGameEvent += failed;
		try
		{
			// Online, with Game A the only other promoted game.
			CacheServerList()[3].cross_promotion = 0;
			Assert.Contains("[open] https://store.example/android/game-a", Play.Start() + Play.Do("press InterstitialLink"));
			Assert.Null(failure);

			// Offline, the cached list now promoting Game C: the saved Game A image and link are shown.
			Environment.SetEnvironmentVariable("WWW_REDIRECT", null);
			CacheServerList()[0].cross_promotion = 0;
			Assert.Contains("[open] https://store.example/android/game-a", Play.Start(fresh: false) + Play.Do("press InterstitialLink"));
			Assert.Equal(2, Width(Interstitial().image));

			// No list yet: the download fails, FailedGameEvent tells why, nothing is cached.
			Forget();
			Play.Start();
			Assert.NotNull(failure);
			Assert.Null(CrossPromotionState.games);
			Assert.False(PlayerPrefs.HasKey(CrossPromotionState.JSON_STRING_KEY));
		}
		finally { CrossPromotionState.FailedGameEvent -= failed; }
	}
}
