using UnityEngine;

/// <summary>
/// Static flags shared across scenes; they reset only when the app restarts.
/// </summary>
public class GlobalValues : MonoBehaviour
{
    public static bool isMusic = true;
    public static bool isSound = true;

    public static bool gameStarted = false;
    public static bool isPaused = false;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
