/*
 * Optionally wipes all PlayerPrefs, then sets "home" to 1. It loads the scene named Level plus
 * levelToPlay, or the saved currentLevel (default 1) when levelToPlay is 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoaderScript : MonoBehaviour {

    public bool resetPlayerPrefs;
    public int levelToPlay;

    private void Awake()
    {
        if (resetPlayerPrefs)
        {
            PlayerPrefs.DeleteAll();
        }
    }

    void Start ()
    {

        PlayerPrefs.SetInt("home", 1);
            if (levelToPlay != 0)
            {
                SceneManager.LoadScene("Level" + (levelToPlay ));
            }
            else
            {
                SceneManager.LoadScene("Level" + (PlayerPrefs.GetInt("currentLevel", 1)));
            }
       
        
    }
}
