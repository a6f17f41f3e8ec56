/*
 * Writes the assigned game's name into the Text found on the same object; setting game or text
 * calls Refresh, and a null game leaves the text as it is.
 */
using UnityEngine;
using UnityEngine.UI;
using RensaVia.CrossPromotion;

public class HyperCrossGameName : MonoBehaviour {

	private Text _text;
	private HyperGame _game;

	public Text text{
		get{ 
			if (_text == null) {
				_text = GetComponent<Text> ();
			}

			return _text;
		}
		set {
			_text = value;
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

	void Awake(){
		Refresh ();
	}

	public void Refresh() {
		if (game == null) {
			return;
		}

		text.text = game.name;
	}
}
