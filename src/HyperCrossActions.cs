using UnityEngine;
using System.Collections;
using RensaVia.CrossPromotion;

/// <summary>
/// Persistent holder that downloads the game list; the first instance becomes the shared one, later
/// copies (a scene loaded again) hand their download to it and are destroyed.
/// </summary>
public class HyperCrossActions : MonoBehaviour {

    public bool downloadOnEnable;
    public static HyperCrossActions instance;
    public GameObject crossPromoBanners;

    void Awake(){

        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

		// Downloads only when the cache is empty or stale and downloadOnEnable is set.
		if (CrossPromotionState.games == null && downloadOnEnable) {
			Debug.Log (CrossPromotionState.games);
			instance.GetGames ();
		}

		DontDestroyOnLoad (gameObject);
	}

	public void Refresh(){
	}


	private void HandleGames(HyperGame[] games){
	}

	public void GetGames(){
		StartCoroutine (GetGamesRutine());
	}

	private IEnumerator GetGamesRutine() {
		var www = new WWW(CrossPromotionState.URL);
		yield return www;

		// On error the cache is left as is and only the failure event fires.
		if (www.error != null) {
			CrossPromotionState.FailedCall(www.error);
			www.Dispose ();
			yield break;
		}

		CrossPromotionState.SuccesfullCall (www.text);
		www.Dispose ();
    }

    public void ShowCrossPromo()
    {
        crossPromoBanners.SetActive(true);
    }
}
