/*
 * Shows a game's store icon on the attached Image: setting game or image, or Awake, calls Refresh,
 * which downloads storeIcon in a coroutine and swaps in the sprite only when the request succeeds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using RensaVia.CrossPromotion;

[RequireComponent(typeof(Image))]
public class HyperCrossGameIcon : MonoBehaviour {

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

	public void Refresh() {
		if (game == null) {
			return;
		}

		// The icon path is always treated as a URL; the Resources branch of SetPicture is reached
		// only by direct calls with isExternal false.
		SetPicture (game.storeIcon, true);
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
			// Only the sprite this component created earlier, and its texture, is destroyed, so
			// repeated refreshes keep one downloaded texture alive.
			if (_sprite != null) {
				Destroy (_sprite.texture);
				Destroy (_sprite);
			}
			image.sprite = _sprite = sprite;
		}
		www.Dispose ();
	}
}
