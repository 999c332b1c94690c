/*
 * Registers one builder per scene name the game loads.
 */
using UnityEngine.SceneManagement;

public static class Scenes
{
	public static void Register ()
	{
		SceneManager.RegisterBuilder ("MenuScene", MenuScenes.BuildMenu);
		SceneManager.RegisterBuilder ("LoadingScene", MenuScenes.BuildLoading);
		SceneManager.RegisterBuilder ("CatSelection", SelectionScene.Build);
		foreach (string theme in new [] { "IndoorTheme", "Outside Theme", "City theme" }) {
			// Each pass gets its own local copy, so each lambda keeps the theme it was registered
			// under and passes that name to GameplayScenes.Build.
			string name = theme;
			SceneManager.RegisterBuilder (name, () => GameplayScenes.Build (name));
		}
	}
}
