/*
 * On each Fire1 press, finds the 2D collider under the cursor. If input is frozen, it shakes the
 * camera and plays a sound; otherwise it sends that collider a Click message.
 */
using DG.Tweening;

using UnityEngine;

public class ClickManager : MonoBehaviour {

	public LayerMask defaultMask;

	public LayerMask layerMaskNoCharacter;


	private void Update () {

		if(Input.GetButtonDown("Fire1")) {
            var rayMask = new LayerMask();

			// Until the tutorial is finished, the alternate mask is used, so clicks can't reach
			// the objects it leaves out.
			if (MainGameManager.instance.gameData.tutorialFinished)
				rayMask = defaultMask;
			else
				rayMask = layerMaskNoCharacter;
			
			Collider2D col = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition), rayMask);

			if(col != null) {
				if(MainGameManager.instance.inputFrozen == true) {
					MainGameManager.instance.CameraShake(0.1F);

					AudioController.Play("tock");
				}
				
				else {
					col.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
				}
				
				
			}
			
		}
		
	}
	
}
