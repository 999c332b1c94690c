/*
 * Animates a gameplay pop-up in and out like MenuPopUpEffects; the entry ends by setting the game
 * state instead of the menu state.
 */
using UnityEngine;
using System.Collections;

public class PopUpEffects : MenuPopUpEffects
{
	public IEnumerator OnEntryAnimation (e_GAME_STATE nextState)
	{
		// The menu entry ends by setting the menu state; it is given the current one, so it stays as it is.
		IEnumerator _entry = base.OnEntryAnimation (StaticVariables.mMenuState);
		while (_entry.MoveNext ()) {
			yield return _entry.Current;
		}
		StaticVariables.mGameState = nextState;
	}
}
