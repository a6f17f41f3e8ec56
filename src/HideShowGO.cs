/*
 * Offers methods for UI events that activate or deactivate a passed object or open the shared
 * cross-promo banners, and hides goToHideOnEscape when Escape is released.
 */
using UnityEngine;

public class HideShowGO : MonoBehaviour {

	public GameObject goToHideOnEscape;

	public void HideGameObject(GameObject go){
		go.SetActive (false);
	}

	public void ShowGameObject(GameObject go){
        go.SetActive(true);
	}

    public void ShowCrossPromo(){
        HyperCrossActions.instance.ShowCrossPromo();
    }

    void LateUpdate()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && gameObject.activeSelf && goToHideOnEscape != null)
        {
			goToHideOnEscape.SetActive (false);
        }
    }
}
