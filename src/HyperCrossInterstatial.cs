/*
 * Picks one game from the cached cross-promotion list, shows its interstitial image on background
 * and points webPageBtn at its store link. Each successful download is saved to PlayerPrefs, and
 * when a later download fails, the saved image and link are shown instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using RensaVia.CrossPromotion;
using UnityEngine.SceneManagement;

public class HyperCrossInterstatial : MonoBehaviour {

    public GameObject background;
    public GameObject uiGO;
    public GoToWeb webPageBtn;

    private Image _image;
    private HyperGame _game;
    
    public string gameName;
    public float loadingTimeLogo = 2.1f;
    
    private bool hasBeenLoaded = false;
    private bool cancelLoad = false;
    public string tutorialFinishedPlayerPrefsKey = "tutorialCompleted";
    private bool usingMemory = false;

    public Image image{
		get{ 
			if (_image == null) {
				_image = background.GetComponent ("Image") as Image;
			}

			return _image;
		}
		set {
			_image = value;
			Refresh ();
		}
	}

	public HyperGame game {
		get {
			return _game;
		}

		set {
			_game = value;
			Refresh ();
		}
	}

	IEnumerator Start () {
		

		if (gameName == string.Empty) {
			Debug.LogError ("HyperCrossInterstatial.cs:: Add a Game Name!");
		}

        // games is null when nothing was stored or the stored list is over a day old; in that case
        // no game is picked and game stays unset.
        yield return new WaitForSeconds(1.0f);
		HyperGame[] allGames = CrossPromotionState.games;
		if (allGames != null) {

			List<int> gamesWithPriority = new List<int>();
			List<int> onlyGamesToPromo = new List<int>();

			for (int i = 0; i < allGames.Length; i++) {
				// A cross_promotion value of 2 or more marks a priority game, and any value above
				// 0 marks a promoted game, so priority games appear in both lists.
				if (allGames [i].cross_promotion >= 2) {
					gamesWithPriority.Add (i);
				}
				if (allGames [i].cross_promotion > 0) {
					onlyGamesToPromo.Add (i);
				}
			}

			// Example: games A (named gameName, 2), B (1) and C (0) give priority [0] and promoted
			// [0, 1], and the single-priority branch redraws from [0, 1] until it gets B. If A
			// were the only promoted game, the pick would stay on A.
			int pickRandomGame = gamesWithPriority.Count > 0 ? gamesWithPriority [0] : 0;
			if (gamesWithPriority.Count > 0) {
				// When the only priority game is this one, this branch draws another promoted game,
				// giving up after 11 draws.
				if (gamesWithPriority.Count == 1 && allGames [gamesWithPriority [0]].name == gameName) {
					if (onlyGamesToPromo.Count > 1) {
						int draws = 0;
						pickRandomGame = gamesWithPriority [0];
						while (pickRandomGame == gamesWithPriority [0]) {
							pickRandomGame = onlyGamesToPromo [Random.Range (0, onlyGamesToPromo.Count)];
							draws++;
							if (draws > 10) {
								break;
							}
						}
					}
				} else {
					// This branch is reached with several priority games, or with one not named
					// gameName; the last draw is kept even if it still matches after 11 tries.
					int draws = 0;
					do {
						pickRandomGame = gamesWithPriority[Random.Range(0, gamesWithPriority.Count)];
						draws++;
						if(draws > 10){
							break;
						}
					} while(allGames[pickRandomGame].name == gameName);
				}
			} else if (onlyGamesToPromo.Count > 0) {
				int draws = 0;
				do {
					pickRandomGame = onlyGamesToPromo[Random.Range(0, onlyGamesToPromo.Count) ];
					draws++;
					if(draws > 10){
						break;
					}
				} while(allGames[pickRandomGame].name == gameName);
			}

			game = allGames [pickRandomGame];
		}

        SceneManager.sceneLoaded += OnLevelLoad;
        // Only when the tutorial key is nonzero does Start wait loadingTimeLogo seconds and then
        // poll every 0.2 s, for at most 51 polls (about 10.2 s), until the image loads or any
        // scene loads.
        if (PlayerPrefs.GetInt(tutorialFinishedPlayerPrefsKey, 0) != 0)
        {
            yield return new WaitForSeconds(loadingTimeLogo);

            int tries = 0;
            while (!hasBeenLoaded && tries <= 50)
            {
                if (cancelLoad)
                {
                    break;
                }
                yield return new WaitForSeconds(0.2f);
                tries += 1;
            }
        }
    }

	public void ClickBanner(string value){

	}

	public void ClickPromo(){
	}

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelLoad;
    }

    public void Refresh() {
		// With no game, or after a failed download fell back to the saved image, only the link
		// saved by the last successful download is used, or an empty string if none was saved.
		if (game == null || usingMemory == true) {
			webPageBtn.SetWebLink (PlayerPrefs.GetString("WebLink"));		
        }
		else {
			SetPicture (game.intersitial, true);

			webPageBtn.SetWebLink (Application.platform == RuntimePlatform.Android ? game.androidLink : game.iOSLink);
		}
    }

	public void SetPicture(string path, bool isExternal){
        if(!isExternal){
			Sprite objSprite = Resources.Load (path, typeof(Sprite)) as Sprite;
			image.sprite=objSprite;
		} else {
			StartCoroutine (DownloadImg(path));
		}
	}

    IEnumerator DownloadImg(string url){
        // Reset so that Start's poll keeps waiting until this download finishes.
        hasBeenLoaded = false;

        Texture2D texture = new Texture2D (1, 1);

		WWW www = new WWW(url);
		yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
			Debug.Log ("No internet conection or couldn't download the image");
            // Without a saved image, nothing changes and hasBeenLoaded stays false, so Start's
            // poll runs until it times out or a scene loads.
            if (PlayerPrefs.HasKey("ImgIntersitial")){
				texture.LoadImage(System.Convert.FromBase64String(PlayerPrefs.GetString("ImgIntersitial")));
				Sprite sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
				image.sprite = sprite;
                usingMemory = true;
                // usingMemory is set first so this Refresh only restores the saved link instead of
                // starting another download.
                Refresh ();
                hasBeenLoaded = true;
            }
        }
        else
        {
			www.LoadImageIntoTexture (texture);
			Sprite sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
			image.sprite = sprite;
            usingMemory = false;

            hasBeenLoaded = true;

            // Each successful download overwrites the saved fallback image and its link.
            PlayerPrefs.SetString("ImgIntersitial", System.Convert.ToBase64String(texture.EncodeToPNG()));
            // By now Refresh has already set webPageBtn to the chosen game's link, so the saved
            // link matches the saved image.
            PlayerPrefs.SetString("WebLink", webPageBtn.webpage);
        }
        www.Dispose();

    }

    void OnLevelLoad(Scene scene, LoadSceneMode mode)
    {

        cancelLoad = true;
    }
}
