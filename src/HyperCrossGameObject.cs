/*
 * Groups one game's icon, name and install button: setting game calls Refresh, which hands the
 * same game to each assigned child so each redraws itself; unassigned children are skipped.
 */
using UnityEngine;
using RensaVia.CrossPromotion;

public class HyperCrossGameObject : MonoBehaviour {

	private HyperGame _game;

	public HyperCrossGameIcon storeIcon;
	public HyperCrossGameName gameName;
	public HyperCrossInstallButton installButton;

	public HyperGame game {
		get {
			return _game;
		}

		set {
			_game = value;
			Refresh ();
		}
	}

	public void Refresh () {
		if (storeIcon != null) {
			storeIcon.game = game;
		}

		if (gameName != null) {
			gameName.game = game;
		}

		if (installButton != null) {
			installButton.game = game;
		}
	}
}
