/*
 * Makes the attached Button open the assigned game's store page: setting game or button, or Awake,
 * calls Refresh, which rewires onClick to InstallGame.
 */
using UnityEngine;
using UnityEngine.UI;
using RensaVia.CrossPromotion;

[RequireComponent(typeof(Button))]
public class HyperCrossInstallButton : MonoBehaviour {

	private Button _button;
	private HyperGame _game;

	public Button button{
		get{ 
			if (_button == null) {
				_button = GetComponent<Button> ();
			}

			return _button;
		}
		set {
			_button = value;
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
		// RemoveAllListeners clears only listeners added from code, so repeated refreshes keep one
		// handler while listeners set in the Inspector stay.
		button.onClick.RemoveAllListeners ();
		button.onClick.AddListener (delegate {
			InstallGame ();
		});
	}

	/// <summary>
	/// Opens the iOS store link on iPhone, the Android one elsewhere.
	/// </summary>
	public void InstallGame() {
		Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? game.iOSLink : game.androidLink);
	}
}
