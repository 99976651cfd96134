/*
 * Keeps a five-row leaderboard panel in step with race positions, redrawing it every 0.2 seconds
 * of real time while the game runs at normal speed. namesAsPerPositions and
 * expressionsAsPerPositions are read by zero-based position, so entry 0 is first place. A row
 * whose name changes is swapped in with a shrink-and-grow animation, and at game over rows are
 * greyed and struck through, with crossFlag and redLineFlag latching those steps. Other scripts
 * reach it through the static instance set in Awake.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class RankPalletsManager : MonoBehaviour {

	public static RankPalletsManager instance;

	public Sprite nameBar;
	public Sprite nameBarDead;
	public Sprite deadFacialUI;
	public Text[] snoLabels;
	public Text[] positionLabels;
	public Text[] nameLabels;
	public Image[] expressionLabels;
	public string[] namesAsPerPositions;
	public Sprite[] expressionsAsPerPositions;

	private float updateInterval;
	private double lastInterval;
	private bool crossFlag;
	private GameObject crossLineImg;
	private float wmult, hmult;
	private bool redLineFlag;

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void Start () {
		// wmult scales the strike-through width against a 480-pixel reference width: a
		// 960-pixel-wide screen gives 2.0.
		wmult = Screen.width / 480.0f;
		hmult = Screen.height / 320.0f;
		crossFlag = false;
		redLineFlag = false;
	}
	
	// Update is called once per frame
	void Update () {
		// realtimeSinceStartup ignores timeScale, so the interval keeps running while paused; the
		// timeScale check then skips the refresh and leaves the panel as it was.
		float newTime = Time.realtimeSinceStartup;
		updateInterval = 0.2f;
		if (newTime > lastInterval + updateInterval) {
			// Interval time must be outside, let it stay.
			lastInterval = newTime;

			if (Time.timeScale == 1.0f) {
				updatePallets ();
			}

		} // End of Interval.

	}

	private void updatePallets(){

		// Player at the back: rows show positions 1, 2, oppLength - 1, oppLength and oppLength +
		// 1, so with oppLength 5 the labels read 1, 2, 4, 5, 6, and both position arrays need at
		// least oppLength + 1 entries.
		if (CheckPositionManager.playerRank >= CheckPositionManager.oppLength){

			positionLabels[0].text =  (1).ToString();
			positionLabels[1].text =  (2).ToString(); 
			positionLabels[2].text =  (CheckPositionManager.oppLength-1).ToString(); 
			positionLabels[3].text =  (CheckPositionManager.oppLength).ToString();
			positionLabels[4].text =  (CheckPositionManager.oppLength+1).ToString();

			nameLabels[0].text = getNameAt(0);
			nameLabels[1].text = getNameAt(1);
			nameLabels[2].text = getNameAt(CheckPositionManager.oppLength - 2);
			expressionLabels[0].GetComponent<Image> ().sprite = getSpriteAt (0);
			expressionLabels[1].GetComponent<Image> ().sprite = getSpriteAt (1);
			expressionLabels[2].GetComponent<Image> ().sprite = getSpriteAt (CheckPositionManager.oppLength - 2);
			// Rows 0 to 2 are assigned directly, row 2 with the entry at oppLength - 2 that it shows;
			// only rows 3 and 4 animate to their entries.
			if (nameLabels[3].text != getNameAt((CheckPositionManager.oppLength-1))){
				// Comparing against the current text keeps an unchanged row from restarting its
				// animation on every tick.
				StartCoroutine (setNameLabel(3, getNameAt(CheckPositionManager.oppLength - 1), getSpriteAt (CheckPositionManager.oppLength - 1)));
			}
			if (nameLabels[4].text != getNameAt((CheckPositionManager.oppLength))){
				StartCoroutine (setNameLabel(4, getNameAt(CheckPositionManager.oppLength), getSpriteAt (CheckPositionManager.oppLength)));
				// Row 4 holds the position just behind playerRank here, and it is greyed whenever
				// its name changes.
				if (CheckPositionManager.playerRank == CheckPositionManager.oppLength) {
					StartCoroutine (CreateGreyImage(4));
				}
			} 
			// The latch flags make each game-over greying in this layout happen once rather than
			// on every tick.
			if (GameManager.instance.gameOverFlag && CheckPositionManager.playerRank == CheckPositionManager.oppLength && !crossFlag) {
				crossFlag = true;
				StartCoroutine (CreateGreyImage(3));
			}
			if (GameManager.instance.gameOverFlag && CheckPositionManager.playerRank == CheckPositionManager.oppLength +1 && !redLineFlag) {
				redLineFlag = true;
				StartCoroutine (CreateGreyImage(4));
			}

		}else if (CheckPositionManager.playerRank > 4 ){

			// Middle of the pack, playerRank above 4: rows 2 to 4 follow the player, so at rank 6
			// they show positions 5, 6, 7 from entries 4, 5, 6, while rows 0 and 1 keep the names
			// set earlier.
			positionLabels[0].text =  (1).ToString();
			positionLabels[1].text =  (2).ToString();
			positionLabels[2].text =  (CheckPositionManager.playerRank-1).ToString();
			positionLabels[3].text =  (CheckPositionManager.playerRank).ToString();
			positionLabels[4].text =  (CheckPositionManager.playerRank+1).ToString();

			if (nameLabels[2].text != getNameAt((CheckPositionManager.playerRank-2))){
				StartCoroutine (setNameLabel(2, getNameAt(CheckPositionManager.playerRank - 2), getSpriteAt (CheckPositionManager.playerRank - 2)));
			}
			if (nameLabels[3].text != getNameAt((CheckPositionManager.playerRank-1))){
				// ResetImageBackground restores the normal bar sprite at once, undoing a greying
				// left by the row's previous occupant before the new name animates in.
				StartCoroutine (ResetImageBackground (3));
				StartCoroutine (setNameLabel(3, getNameAt(CheckPositionManager.playerRank - 1), getSpriteAt (CheckPositionManager.playerRank - 1)));
			}
			if (nameLabels[4].text != getNameAt((CheckPositionManager.playerRank))){
				StartCoroutine (ResetImageBackground (4));
				StartCoroutine (setNameLabel(4, getNameAt(CheckPositionManager.playerRank), getSpriteAt(CheckPositionManager.playerRank)));
				StartCoroutine (setNameLabel(3, getNameAt(CheckPositionManager.playerRank - 1), getSpriteAt(CheckPositionManager.playerRank - 1)));
				StartCoroutine (CreateGreyImage(4));
			}
			// crossFlag latches the game-over cross lines, so they are drawn once and not every
			// 0.2 s tick.
			if (GameManager.instance.gameOverFlag && CheckPositionManager.playerRank >= 4 && !MissedOppDashEffect.instance.missedFlag && !crossFlag) {
				crossFlag = true;
				StartCoroutine (CreateGreyImage(3));
			}


		}else if (CheckPositionManager.playerRank <= 4){

			// Near the front, playerRank 4 or less: the rows show fixed positions 1 to 5 from
			// entries 0 to 4, and only rows whose names changed are animated.
			positionLabels[0].text =  (1).ToString();
			positionLabels[1].text =  (2).ToString();
			positionLabels[2].text =  (3).ToString();
			positionLabels[3].text =  (4).ToString();
			positionLabels[4].text =  (5).ToString();

			if (nameLabels[0].text != getNameAt((0))){
				StartCoroutine (setNameLabel(0, getNameAt(0), getSpriteAt(0)));
				if (CheckPositionManager.playerRank == 1 && GameManager.instance.gameOverFlag) {
					StartCoroutine (CreateGreyImage(0));
					StartCoroutine (CreateGreyImage(4));
				}
			}
			if (nameLabels[1].text != getNameAt((1))){
				StartCoroutine (setNameLabel(1, getNameAt(1), getSpriteAt(1)));
				// Once any row sets redLineFlag, later rows in this layout are greyed on a changed
				// name only through their rank test.
				if (CheckPositionManager.playerRank == 1 || (GameManager.instance.gameOverFlag && !redLineFlag)) {
					redLineFlag = true;
					StartCoroutine (CreateGreyImage(1));
					StartCoroutine (CreateGreyImage(4));
				}
			}
			if (nameLabels[2].text != getNameAt((2))){
				StartCoroutine (setNameLabel(2, getNameAt(2), getSpriteAt(2)));
				if (CheckPositionManager.playerRank == 2 || (GameManager.instance.gameOverFlag && !redLineFlag)) {
					redLineFlag = true;
					StartCoroutine (CreateGreyImage(2));
					StartCoroutine (CreateGreyImage(4));
				}
			}
			if (GameManager.instance.gameOverFlag && CheckPositionManager.playerRank == 2 && !MissedOppDashEffect.instance.missedFlag && !crossFlag) {
				crossFlag = true;
				StartCoroutine (CreateGreyImage(1));
			}
			if (nameLabels[3].text != getNameAt((3))){
				StartCoroutine (setNameLabel(3, getNameAt(3), getSpriteAt(3)));
				if (CheckPositionManager.playerRank == 3 || (GameManager.instance.gameOverFlag && !redLineFlag)) {
					redLineFlag = true;
					StartCoroutine (CreateGreyImage(3));
					StartCoroutine (CreateGreyImage(4));
				}
			}
			if (GameManager.instance.gameOverFlag && CheckPositionManager.playerRank == 3 && !MissedOppDashEffect.instance.missedFlag) {
				StartCoroutine (CreateGreyImage(2));
			}
			if (nameLabels[4].text != getNameAt((4))){
				StartCoroutine (setNameLabel(4, getNameAt(4), getSpriteAt(4)));
				if (CheckPositionManager.playerRank == 4 && GameManager.instance.gameOverFlag && !redLineFlag) {
					redLineFlag = true;
					StartCoroutine (CreateGreyImage(3));
					StartCoroutine (CreateGreyImage(4));
				}
			}
			if (GameManager.instance.gameOverFlag && CheckPositionManager.playerRank == 4 && !MissedOppDashEffect.instance.missedFlag && !crossFlag) {
				crossFlag = true;
				StartCoroutine (CreateGreyImage(3));
				StartCoroutine (CreateGreyImage(4));
			}
		}
	}

	private string getNameAt(int indx){
		return namesAsPerPositions [indx].ToString ();
	}

	private Sprite getSpriteAt(int indx){
		return expressionsAsPerPositions [indx];
	}

	/// <summary>
	/// Shrinks the name and face to zero height, waits 0.2 s, swaps the text and sprite, then grows
	/// them back, the name to 1.3 by 1.2; iTween.Stop first cancels any tween still running on the
	/// object, so a quick second change does not fight the first.
	/// </summary>
	IEnumerator setNameLabel(int indx, string name, Sprite spriteImg){
		Text nmLabel = nameLabels [indx];
		Image sprLabel = expressionLabels [indx];
		iTween.Stop (nmLabel.gameObject);
		iTween.ScaleTo (nmLabel.gameObject, iTween.Hash ("scale", new Vector3 (1f, 0f, 1f), "time", 0.15f));
		iTween.Stop (sprLabel.gameObject);
		iTween.ScaleTo (sprLabel.gameObject, iTween.Hash ("scale", new Vector3 (1f, 0f, 1f), "time", 0.1f));
		yield return new WaitForSeconds (0.2f);
		nmLabel.text = name;
		sprLabel.GetComponent<Image> ().sprite = spriteImg;
		iTween.Stop (nmLabel.gameObject);
		iTween.ScaleTo (nmLabel.gameObject, iTween.Hash ("scale", new Vector3 (1.3f, 1.2f, 1f), "time", 0.15f));
		iTween.Stop (sprLabel.gameObject);
		iTween.ScaleTo (sprLabel.gameObject, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", 0.1f));
		// The row's position box is tinted when the new name is the player's and reset to white
		// otherwise, so the highlight follows the player between rows.
		if (name != null && name.CompareTo(CheckPositionManager.instance.playerName) == 0) {
			positionLabels [indx].transform.parent.GetComponent<Image> ().color = new Color (259.0f / 255.0f, 79f / 255.0f, 0f);
		} else {
			positionLabels [indx].transform.parent.GetComponent<Image> ().color = Color.white;
		}
	}

	/// <summary>
	/// The 0.3 s wait outlasts the 0.2 s swap in setNameLabel, so when both start on the same tick
	/// the dead face replaces the incoming expression instead of being overwritten by it.
	/// </summary>
	IEnumerator CreateGreyImage(int index){
		yield return new WaitForSeconds (0.3f);

		nameLabels [index].gameObject.transform.parent.GetComponent<Image> ().sprite = nameBarDead;
		expressionLabels [index].gameObject.GetComponent<Image> ().sprite = deadFacialUI;
		CreateRedLineImage(index);
	}

	IEnumerator ResetImageBackground(int index) {
		nameLabels [index].gameObject.transform.parent.GetComponent<Image> ().sprite = nameBar;
		yield return null;
	}

	void CreateRedLineImage(int index){
		// Each call adds another child image to the row's bar; crossLineImg holds only the latest
		// one.
		crossLineImg = new GameObject ("CrossLineImage");
		crossLineImg.gameObject.transform.SetParent(nameLabels [index].gameObject.transform.parent);
		crossLineImg.gameObject.AddComponent<Image> ();
		crossLineImg.gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (25f, 0f, 0f);
		// The width follows screen width through wmult, 88 * 2.0 = 176 units on a 960-pixel-wide
		// screen, while the 3-unit height does not scale.
		crossLineImg.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (88f * wmult, 3f);
		if (nameLabels [index].gameObject.GetComponent<Text> ().text.CompareTo (CheckPositionManager.instance.playerName) == 0) {
			crossLineImg.gameObject.GetComponent<Image> ().color = Color.black;
		} else {
			crossLineImg.gameObject.GetComponent<Image> ().color = Color.red;
		}
	}
}
