/*
 * Names scene states, where Menu comes first and is therefore zero and the default value, while
 * None is one.
 */
using UnityEngine;

/** @brief Scene State indexes for different state of the game.*/
public enum e_SCENE_STATE
{
	Menu,				/**This is menu State which is main menu of the game*/
	None ,				/**None State defines when there is no state which is set*/
	Loading,			/**It is loading state which comes in middle of the gameplay*/
	LevelSelection,		/**There is Level Selection State to select required level*/
	Gameplay			/**Gameplay is the main state where player interact with game*/
}
