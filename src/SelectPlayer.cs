/*
 * Shows the selected character's portrait in this RawImage, refreshed on Awake, on Start and
 * whenever LaunchNotification.OnPlayerChanged fires; nothing is set while PlayerList.instance is
 * null.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectPlayer : MonoBehaviour {

	RawImage _rawImage;

	void Awake()
	{
		_rawImage = GetComponent<RawImage> ();
		
		LaunchNotification.OnPlayerChanged += OnPlayerChanged;
		OnPlayerChanged ();
	}
	public void PlayerSelection()
	{
	}

	void Start () {
		OnPlayerChanged ();
	}
	void OnPlayerChanged()
	{
		if(PlayerList.instance != null)
		{
			_rawImage.texture = PlayerList.instance.players[PlayerPresfManager.Prefs_Selected_Player_Num - 1].characterTexture;
		}
	}

	void OnDestroy(){
		LaunchNotification.OnPlayerChanged -= OnPlayerChanged;
	}

}
