// Replacement for the bl_SceneLoader loading-screen asset: LoadLevel loads the named scene directly.
using UnityEngine;
using UnityEngine.SceneManagement;

public class bl_SceneLoader : MonoBehaviour
{
	public static bl_SceneLoader instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void LoadLevel(string name)
	{
		SceneManager.LoadScene(name);
	}
}
