/*
 * Fills three banners with games other than the one named gameName. Banner 0 gets the first listed
 * game, or a random later one when the first is this game, and banners 1 and 2 get two more
 * distinct random games. Each banner receives its store link at once and its image when the
 * download succeeds.
 */
using UnityEngine;
using System.Collections;
using RensaVia.CrossPromotion;
using UnityEngine.UI;

public class HyperCrossPromo : MonoBehaviour {

    public GameObject[] banners;
    public string gameName;
    private string[] gameNames = new string[3];

    public void Awake ()
    {
        CrossPromotionState.SuccessGamesEvent += HandleGames;
    }

    void OnDestroy()
    {
        CrossPromotionState.SuccessGamesEvent -= HandleGames;
    }

    void OnEnable()
    {
        if (gameName == string.Empty)
        {
            Debug.LogError("HyperCrossInterstatial.cs:: Add a Game Name!");
        }
        
        HandleGames(CrossPromotionState.games);
    }

    private void HandleGames(HyperGame[] games)
    {
        if (games == null)
        {
            return;
        }

        // firstRandom is the index excluded from the later draws: 0 when games[0] is used,
        // otherwise the random index of 1 or above picked for banner 0.
        int firstRandom = Random.Range(1, games.Length);
        if (games[0].name != gameName)
        {
            SetGame(0, games[0]);
            firstRandom = 0;
        }

        else
        {
            // Example: with games [Self, A, B, C] and firstRandom 2, banner 0 gets B and the other
            // two banners come from A and C.
            SetGame(0, games[firstRandom]);
        }

        // With fewer than two other games, a banner left without a game keeps what it shows.
        HyperGame[] gamesTemp = GetTwoRandomGames(firstRandom, 1, games.Length, games);

        SetGame(1, gamesTemp[0]);        
        SetGame(2, gamesTemp[1]);
    }

    /// <summary>
    /// Returns two distinct games that are neither index cantUse nor named gameName, null where no such
    /// game is left; maxItt is exclusive.
    /// </summary>
    HyperGame[] GetTwoRandomGames(int cantUse, int minItt, int maxItt, HyperGame[] games)
    {
        HyperGame[] result = new HyperGame[2];

        for (int i = 0; i < 2; i++)
        {
            int generatedNumber = cantUse;

            // FindIndex scans indices minItt to maxItt-1 for an eligible game. The loop draws
            // again while the last draw was rejected and such a game remains, and it leaves the
            // slot null once none does.
            while (generatedNumber == cantUse && System.Array.FindIndex(games, minItt, maxItt - minItt, g => g != games[cantUse] && g.name != gameName && g != result[0]) >= 0)
            {
                generatedNumber = Random.Range(minItt, maxItt);

                // A rejected draw is reset to cantUse, so the loop condition forces another draw.
                if(games[generatedNumber].name == gameName)
                {
                    generatedNumber = cantUse;
                }
                else if (i > 0)
                {
                    if (result[0] == games[generatedNumber])
                    {
                        generatedNumber = cantUse;
                    }
                    else
                    {
                        result[i] = games[generatedNumber];
                    }
                }
                else
                {
                    result[i] = games[generatedNumber];
                }
            }

        }
        return result;
    }

    void SetGame(int bannerItt, HyperGame game)
    {
        if (game == null)
        {
            return;
        }

        // Every banner needs GoToWeb and Image components; the link takes androidLink on Android
        // and iOSLink on every other platform.
        banners[bannerItt].GetComponent<GoToWeb>().SetWebLink(Application.platform == RuntimePlatform.Android ? game.androidLink : game.iOSLink);
        StartCoroutine(DownloadAndSetImg(banners[bannerItt].GetComponent<Image>(), game.crossPromo));

        gameNames[bannerItt] = game.name;
    }

    IEnumerator DownloadAndSetImg(Image image, string url)
    {
        Debug.Log(url);
        Texture2D texture = new Texture2D(1, 1);

        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            www.LoadImageIntoTexture(texture);

            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            image.sprite = sprite;
            // The Image is enabled only after a successful download, so a failed download leaves
            // its enabled state unchanged.
            image.enabled = true;
        }
        www.Dispose();
    }

    public void ClickBannerPromo(int value){
    }
}
