/*
 * Runs the character alert panel. It listens to PlayerSelection.OnUnlockButtonPressed, and on each
 * call it pops open the panel's first child and the portrait by tweening their x scale from 0 to 1
 * over 0.25 seconds. For a locked character it fills in the name, a current/needed count, a
 * progress bar and mission text from UnlockDiscription. For an unlocked character it hides the
 * count and bar and shows the unlocked view. DeActiveAlert plays the reverse tween, shrinking both
 * back to zero width.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUnlockHandler : MonoBehaviour {

	public Text text_heading;
	public Text text_discription;
	public Text text_discription_mission;
	public Text text_stats;
	public RectTransform percentageBar;
	public RectTransform unlockAlert;
	
	public GameObject disPlayPlayerRef;
	private GameObject playerToUnlock;
	public RawImage selectedPlayerImage;
	
	
	void Awake () {
		PlayerSelection.OnUnlockButtonPressed += OnUnlockButtonPressed;
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void OnUnlockButtonPressed(PlayerData playerData, int currentValue, GameObject _player, bool isLocked)
	{
		if(isLocked)
		{
			unlockAlert.gameObject.SetActive(true);
			// Starting from zero width makes the easeOutBack tween grow the panel sideways with a
			// slight overshoot.
			unlockAlert.transform.GetChild(0).localScale = new Vector3(0, 1, 1); 
			iTween.ScaleTo(unlockAlert.transform.GetChild(0).gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f,
			                                                                         "easeType", iTween.EaseType.easeOutBack));
			
			selectedPlayerImage.gameObject.transform.localScale = new Vector3(0, 1, 1); 
			iTween.ScaleTo(selectedPlayerImage.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f,
			                                                           "easeType", iTween.EaseType.easeOutBack));
			
			text_heading.text = playerData.playerName;
			text_stats.gameObject.SetActive(true);
			// The count text uses the raw values, before the clamping below.
			text_stats.text = currentValue + "/" + playerData.valueToUnlock;
			currentValue = currentValue >= 0 ? currentValue : 0;
			// Clamping the target to at least 1 avoids dividing by zero; the clamped value is
			// written back into the PlayerData component.
			playerData.valueToUnlock = playerData.valueToUnlock > 0 ? playerData.valueToUnlock : 1;
			// The bar's x scale is the fraction reached; for example, 3 of 12 gives 0.25.
			percentageBar.localScale = new Vector2((float)currentValue/playerData.valueToUnlock , percentageBar.localScale.y);
			text_discription.text = "To Unlock";
			text_discription_mission.gameObject.SetActive(true);
			text_discription_mission.text = UnlockDiscription.GetUnlockDis(true, playerData._unlockType, playerData.valueToUnlock);
			percentageBar.parent.gameObject.SetActive(true);
			
			selectedPlayerImage.texture = playerData.characterTexture;
		}else
		{
			unlockAlert.gameObject.SetActive(true);
			text_discription_mission.text = "Select Player";
			unlockAlert.transform.GetChild(0).localScale = new Vector3(0, 1, 1); 
			iTween.ScaleTo(unlockAlert.transform.GetChild(0).gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f,
			                                                                         "easeType", iTween.EaseType.easeOutBack));
			
			selectedPlayerImage.gameObject.transform.localScale = new Vector3(0, 1, 1); 
			iTween.ScaleTo(selectedPlayerImage.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f,
			                                                           "easeType", iTween.EaseType.easeOutBack));
			
			text_heading.text = playerData.playerName;
			text_stats.gameObject.SetActive(false);
			percentageBar.parent.gameObject.SetActive(false);
			
			text_discription.text = "Player Unlocked";
			text_discription_mission.gameObject.SetActive(true);
			selectedPlayerImage.texture = playerData.characterTexture;
		}
	}
	
	
	public void DeActiveAlert()
	{
		Vector3 newScale = new Vector3(0, 1, 1); 
		// Both shrink tweens name DeactiveUnlockAlert as the method to call on this object when
		// they finish.
		iTween.ScaleTo(unlockAlert.transform.GetChild(0).gameObject, iTween.Hash("scale", newScale, "time", 0.25f,
		                                                                         "easeType", iTween.EaseType.easeInBack, "oncomplete", "DeactiveUnlockAlert", "oncompleteTarget", this.gameObject));
		
		
		iTween.ScaleTo(selectedPlayerImage.gameObject, iTween.Hash("scale", newScale, "time", 0.25f,
		                                                           "easeType", iTween.EaseType.easeInBack, "oncomplete", "DeactiveUnlockAlert", "oncompleteTarget", this.gameObject));
		
	}
	
	void DeactiveUnlockAlert()
	{
	}
	
	void OnDestroy()
	{
		// Removes the handler from the static event, so it is not called after this object is
		// gone.
		PlayerSelection.OnUnlockButtonPressed -= OnUnlockButtonPressed;
	}
}
