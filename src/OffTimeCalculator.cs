/*
 * Measures how long the game was closed. The first instance persists across scene loads and
 * destroys any later copies. In Awake it reads the local time stored in PlayerPrefs at the last
 * quit and computes the whole minutes elapsed since then, and OnApplicationQuit writes the current
 * time for the next launch.
 */
using UnityEngine;

public class OffTimeCalculator : MonoBehaviour {
    public  static OffTimeCalculator instance;

    [HideInInspector]
    public int isTimeCorrect;
	[HideInInspector]
	public int offlineMinutes;

    void Awake()
    {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
			// Returning here means only the surviving first instance reads PlayerPrefs and
			// computes the offline time.
			return;
		}
        int offYear = PlayerPrefs.GetInt("offYear", -1);
        int offMonth = PlayerPrefs.GetInt("offMonth", -1);
        int offDay = PlayerPrefs.GetInt("offDay", -1);
        int offHour = PlayerPrefs.GetInt("offHour", -1);
        int offMinute = PlayerPrefs.GetInt("offMinute", -1);
        int offSecond = PlayerPrefs.GetInt("offSecond", -1);

       

        // Only the minute key serves as the "nothing saved yet" marker; -1 is the default when it
        // is absent.
        if (offMinute != -1)
        {
            System.DateTime quitTime = new System.DateTime(offYear, offMonth, offDay, offHour, offMinute, offSecond);
            System.DateTime currTime = new System.DateTime();
            currTime = System.DateTime.Now;
           
            // The cast truncates toward zero; for example, 90.7 minutes becomes 90, and a clock
            // set back gives a negative value.
            offlineMinutes = (int)(currTime - quitTime).TotalMinutes;
            isTimeCorrect = System.DateTime.Compare(currTime, quitTime);
        }
        else
        {
            isTimeCorrect = 0;
        }
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnApplicationQuit()
    {
        System.DateTime currTime = new System.DateTime();
        currTime = System.DateTime.Now;
       

        // Local-time fields are stored one by one so that Awake can rebuild the same DateTime on
        // the next launch.
        PlayerPrefs.SetInt("offYear", currTime.Year);
        PlayerPrefs.SetInt("offMonth", currTime.Month);
        PlayerPrefs.SetInt("offDay", currTime.Day);
        PlayerPrefs.SetInt("offHour", currTime.Hour);
        PlayerPrefs.SetInt("offMinute", currTime.Minute);
        PlayerPrefs.SetInt("offSecond", currTime.Second);
        print("Off time : " + currTime);
    }
}
