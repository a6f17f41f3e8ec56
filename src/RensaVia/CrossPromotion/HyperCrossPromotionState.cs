/*
 * Keeps the cross-promotion game list. A successful response is stored in PlayerPrefs with a
 * minute-precision timestamp, parsed, cached and broadcast through SuccessGamesEvent. The games
 * getter returns null when there is no timestamp or it is over a day old. Failures are logged and
 * forwarded through FailedGameEvent.
 */
using System;
using UnityEngine;
using System.Globalization;
using UnityEngine.UI;
namespace RensaVia.CrossPromotion
{
	public static class CrossPromotionState{

		public const string DATE_FORMAT = "yyyy-MM-dd HH:mm";
		public const string URL = "https://crosspromo.example/api/game/";

		public const string LAST_UPDATED_KEY = "HYPER_CROSS_PROMOTION_LAST_UPDATED";
		public const string JSON_STRING_KEY = "HYPER_CROSS_PROMOTION_JSON_STRING";

		static DateTime? _lasUpdated;
		public static DateTime? lastUpdated{
			get{
				// The stored text must match DATE_FORMAT exactly or ParseExact throws; the parsed
				// value is cached after the first read.
				if (_lasUpdated == null && PlayerPrefs.HasKey (LAST_UPDATED_KEY)) {
					_lasUpdated = DateTime.ParseExact (PlayerPrefs.GetString (LAST_UPDATED_KEY),
						DATE_FORMAT,
						CultureInfo.InvariantCulture);
				}

				return _lasUpdated;
			}
			set{
				_lasUpdated = value;
				// Setting null clears only the cached value; the stored key stays, so the next
				// read parses it again.
				if (_lasUpdated == null) {
					return;
				}

				PlayerPrefs.SetString (LAST_UPDATED_KEY, 
					((DateTime)_lasUpdated).ToString(DATE_FORMAT,
						CultureInfo.InvariantCulture));

				Debug.Log ("Last updated: "+PlayerPrefs.GetString (LAST_UPDATED_KEY));
			}
		}

		static HyperGame[] _games;
		public static HyperGame[] games{
			get{
                Debug.Log("Json:");
                Debug.Log(PlayerPrefs.GetString(JSON_STRING_KEY));


                Debug.Log(string.Format("Last updated: {0}", lastUpdated));
                
                if (lastUpdated == null) {
                    return null;
                }
                
                DateTime date = (DateTime)lastUpdated;
				TimeSpan span = DateTime.Now - date;

				// Example: a list saved at 10:00 and read at 11:00 the next day is 25 hours old,
				// about 1.04 days, so it counts as stale and null is returned.
				if (span.TotalDays > 1) {
					return null;
				}

				// The JSON is parsed into the cache only once, but the age check above still runs
				// on every read.
				if (_games == null && PlayerPrefs.HasKey(JSON_STRING_KEY)) {
					_games = JsonUtility.FromJson<HyperGames>(PlayerPrefs.GetString(JSON_STRING_KEY)).games;

				}

				return _games;
			}
			set {
				_games = value;
			}
		}

		
		public delegate void CrossPromotionSuccessEvent(HyperGame[] games_list);
		public static event CrossPromotionSuccessEvent SuccessGamesEvent;

		public delegate void CrossPromotionFailedEvent(string response);
		public static event CrossPromotionFailedEvent FailedGameEvent;

		public static void SuccesfullCall(string response) {

            Debug.Log(string.Format("WWW Succes: {0}", response));

            // The raw response and timestamp are stored before parsing, so a response without
            // games still replaces the stored JSON and resets its age.
            PlayerPrefs.SetString (JSON_STRING_KEY, response);
			lastUpdated = DateTime.Now;

			HyperGames collection = JsonUtility.FromJson<HyperGames> (response);
			// Without a games array, the cache keeps its earlier value and no event is raised.
			if (collection.games == null) {
				return;
			}

			games = collection.games;

			if (SuccessGamesEvent != null) {
                
                SuccessGamesEvent(games);
			}

		}

		public static void FailedCall(string error) {

			Debug.Log (string.Format("WWW Error: {0}", error));

			if (FailedGameEvent != null) {
				FailedGameEvent (error);
			}
		}
	}
    /// <summary>
    /// JsonUtility cannot read a bare top-level array, so the response is read as an object whose
    /// games field holds the list.
    /// </summary>
    [Serializable]
	public class HyperGames
	{
		public HyperGame[] games;
	}

    [Serializable]
	public class HyperGame
	{
		public int pk;
        public int order;
		public int cross_promotion;
		public string name;
		public string slug;
		public string colorBG;
		public string colorFG;
		public string logo;
		public string storeIcon;
		public string socialImage;
		public string crossPromo;
		public string intersitial;
		public string description;
		public string androidLink;
		public string iOSLink;

        /// <summary>
        /// Parses an HTML color string such as #RRGGBB and returns black when it cannot be parsed.
        /// </summary>
        public Color ColorFG(){
            Color result = Color.black;
            if (!ColorUtility.TryParseHtmlString (colorFG, out result)) result = Color.black;
            return result;
        }

        public Color ColorBG(){
            Color result = Color.black;
            if (!ColorUtility.TryParseHtmlString (colorBG, out result)) result = Color.black;
            return result;
		}
	}

}
