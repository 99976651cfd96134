// Replacement for the bl_SceneLoader loading-screen asset: LoadLevel loads the named scene directly.
using UnityEngine;
using UnityEngine.SceneManagement;

public class bl_SceneLoader : PersistentService<bl_SceneLoader>
{
	public void LoadLevel(string name)
	{
		SceneManager.LoadScene(name);
	}
}
