/*
 * Shows a badge counting characters that are unlocked but not yet played, and shakes it while that
 * count is above zero. It calls JCBridge.UnlockAllPlayer once enough unlock alerts have been
 * shown. Start reads each player's status from PlayerPresfManager. ShakeEffectRight and
 * ShakeEffectLeft call each other through iTween's oncomplete, so the shake repeats with no end.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayPlayerNumber : MonoBehaviour
{
	public Text text_displayNewCharacter;
	float dur;
	float effDelay;

	void Start ()
	{
		int alertShownCount = 0;
		int newCharacterCount = 0;
		if (PlayerList.instance != null) {
			// Indexes 2 through players.Count inclusive are checked, so entries below 2 never
			// count.
			for (int i = 2; i <= PlayerList.instance.players.Count; i++) {
				if (PlayerPresfManager.playersStatsValue [i] >= (int) PlayerStatsEnum.PlayerStats.displayedUnlockedAlert) {
					alertShownCount++;
				}
				if (PlayerPresfManager.playersStatsValue [i] >= (int) PlayerStatsEnum.PlayerStats.unlockedFromPlayerSelection && PlayerPresfManager.playersStatsValue [i] < (int) PlayerStatsEnum.PlayerStats.playedWithNewCharcter) {
					newCharacterCount++;
				}
			}
			// With 5 players, indexes 2 to 5 give at most 4 alerts, and all 4 shown makes 4 + 1 >=
			// 5 true.
			if (alertShownCount + 1 >= PlayerList.instance.players.Count) {
				JCBridge.UnlockAllPlayer ();
			}
			// The badge's parent is hidden when no new characters are waiting.
			text_displayNewCharacter.transform.parent.gameObject.SetActive (newCharacterCount > 0 ? true : false);
			text_displayNewCharacter.text = newCharacterCount.ToString ();
			if (newCharacterCount > 0) {
				ShakeEffectRight ();
			}
			else 
			{
				iTween.Stop (gameObject);
			}
			dur = 1f;
			effDelay = 1f;
		}
	}

	void ShakeEffectRight ()
	{
		// Snaps the badge to 30 degrees, then eases it back to 0 with an elastic curve after
		// effDelay. When that finishes, the mirrored left shake starts.
		text_displayNewCharacter.transform.parent.eulerAngles = new Vector3 (0, 0, 30);
		iTween.RotateTo (text_displayNewCharacter.transform.parent.gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", dur, "easetype", iTween.EaseType.easeOutElastic, "delay", effDelay, "oncomplete", "ShakeEffectLeft", "oncompletetarget", gameObject));
	}

	void ShakeEffectLeft ()
	{
		text_displayNewCharacter.transform.parent.eulerAngles = new Vector3 (0, 0, -30);
		iTween.RotateTo (text_displayNewCharacter.transform.parent.gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", dur, "easetype", iTween.EaseType.easeOutElastic, "delay", effDelay, "oncomplete", "ShakeEffectRight", "oncompletetarget", gameObject));
	}
}
