/*
 * Shows a game's social image on the attached Image. Setting game or image, or Awake, calls
 * Refresh, which downloads socialImage in a coroutine. When the download succeeds, the new sprite
 * replaces the one this component created before, and that older sprite's texture is destroyed
 * too.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using RensaVia.CrossPromotion;

[RequireComponent(typeof(Image))]
public class HyperCrossGameBanner : MonoBehaviour {

	private Image _image;
	private HyperGame _game;
	private Sprite _sprite;

	public Image image{
		get{ 
			if (_image == null) {
				_image = GetComponent<Image> ();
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

	void Awake(){
		Refresh ();
	}

	/// <summary>
	/// With no game assigned yet, enabling asks the shared HyperCrossActions instance to refresh,
	/// so that instance must already exist.
	/// </summary>
	void OnEnable(){
		if (game == null) {
			HyperCrossActions.instance.Refresh ();	
		}
	}

	public void Refresh() {
		if (game == null) {
			return;
		}
			
		SetPicture (game.socialImage, true);

		Debug.Log ("Refresh");
		Debug.Log (game.socialImage);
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
		Texture2D texture = new Texture2D (1, 1);

		WWW www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			www.LoadImageIntoTexture(texture);

			Sprite sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
			// Destroying the earlier sprite and its texture keeps repeated refreshes from piling
			// up downloaded textures; a failed download leaves the current sprite in place.
			if (_sprite != null) {
				Destroy (_sprite.texture);
				Destroy (_sprite);
			}
			image.sprite = _sprite = sprite;
		}
		www.Dispose ();
	}
}
