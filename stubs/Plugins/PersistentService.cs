// Stand-in helper: the one persistent copy of a service object of the first scene; a later copy destroys itself.
using UnityEngine;

public class PersistentService<T> : MonoBehaviour where T : PersistentService<T>
{
	public static T instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = (T)this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
