/*
 * Loads a scene by name through Unity's SceneManager.
 */
using UnityEngine.SceneManagement;

public class Scenes
{
	public static void Goto(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}
}
