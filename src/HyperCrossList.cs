/*
 * Assigns the cached games, in order, to the item slots on enable and after each successful
 * download; the event subscription lasts from Awake to OnDestroy, so a disabled list is updated
 * too.
 */
using UnityEngine;
using RensaVia.CrossPromotion;

public class HyperCrossList : MonoBehaviour {

	public HyperCrossGameObject[] items;

	public void Awake () {
		CrossPromotionState.SuccessGamesEvent += HandleGames;
	}

	void OnDestroy(){
		CrossPromotionState.SuccessGamesEvent -= HandleGames;
	}

	void OnEnable(){
		HandleGames (CrossPromotionState.games);
	}		
	
	private void HandleGames(HyperGame[] games){
		if (games == null) {
			return;
		}

		// Items past the end of games keep what they show.
		for (int i = 0; i < items.Length && i < games.Length; i++) {
			items [i].game = games [i];
		}
	}
}
