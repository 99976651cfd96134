/*
 * Gives the rival racers shuffled names, position labels and face materials at race start, copies
 * them into the rank-pallet tables, and moves the player's rank when a roll-on happens. Start
 * makes four passes over each opponent's child transforms, one each for names and labels, the name
 * table, face materials and the sprite table. Both tables hold rivals in reverse array order and
 * keep their last slot for the player. Update reads static flags and oppGameObjectNo set by other
 * scripts, and a coroutine lets it act again after 0.8 seconds.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class CheckPositionManager : MonoBehaviour
{

	/// <summary>
	/// Set in Awake, so other scripts reach the scene's manager through it.
	/// </summary>
	public static CheckPositionManager instance;
	public Transform player;
	public Transform[] opponents;
	/// <summary>
	/// Read in Update as the player's new position when a roll-on starts.
	/// </summary>
	public static int oppGameObjectNo;

	/// <summary>
	/// Copied from opponents.Length in Start, and used to size both rank tables at oppLength + 1.
	/// </summary>
	public static int oppLength;
	public static int playerRank;
	[HideInInspector]
	public int playerPosNo;
	[HideInInspector]
	public string playerName;
	string playerPosName;
	/// <summary>
	/// Counts down from opponents.Length as position labels are handed out.
	/// </summary>
	int sno;
	int nameCount;
	int nameIndex;
	int nameSno;
	int faceCount;
	/// <summary>
	/// Keeps Update from handling the same roll-on again while RollOn.oppRollOnFlag stays true over
	/// several frames.
	/// </summary>
	bool collideFlag;
	List<int> opponentNameIndexes;
	List<int> opponentFacialIndexes;
	List<int> opponentFacialUIIndexes;
	int matIndex;
	int matSno;
	void Awake ()
	{
		instance = this;

	}

	void Start ()
	{
		nameCount = 0;
		sno = opponents.Length;
		oppLength = opponents.Length;
		
		// The shuffle has to run before the selected indexes are read, or the names would not be
		// shuffled.
		OpponentsNameScript.shuffleOpponentIndexes ();
		opponentNameIndexes = OpponentsNameScript.getSelectedOpponentsIndexes ();
		foreach (Transform opp in opponents) {
			foreach (Transform child in opp.gameObject.GetComponentsInChildren<Transform> ()) {
				// nameCount goes up once for each OppName child across all opponents, so with one
				// such child per opponent the k-th opponent gets the k-th shuffled name.
				if (child.gameObject.tag == "OppName") {
					child.gameObject.GetComponent<TextMesh> ().text = OpponentsNameScript.opponentNames [opponentNameIndexes [nameCount]].ToString ();
					opp.gameObject.GetComponent<OpponentMovement> ().oppAssignedName = OpponentsNameScript.opponentNames [opponentNameIndexes [nameCount]];
					nameCount++;
				}
				if (child.gameObject.tag == "OppPositionNo") {
					// Labels count down in array order, so 4 rivals read 4th, 3rd, 2nd and 1st.
					child.gameObject.GetComponent<TextMesh> ().text = sno + GetSerialNumberString (sno) + ". ";
					opp.GetComponent<OpponentMovement> ().oppAssignedSno = sno;
					sno--;
				}
			}
		}
		nameSno = 0;
		nameIndex = opponents.Length - 1;
		// Slots 0 to oppLength - 1 hold rivals in reverse array order, and the last slot belongs
		// to the player. With 4 rivals, the first opponent's name goes to index 3, which matches
		// its label of 4th at rank - 1.
		RankPalletsManager.instance.namesAsPerPositions = new string[oppLength + 1];
		foreach (Transform opp in opponents) {
			foreach (Transform child in opp.gameObject.GetComponentsInChildren<Transform> ()) {
				if (child.gameObject.tag == "OppName") {
					RankPalletsManager.instance.namesAsPerPositions [nameIndex] = OpponentsNameScript.opponentNames [opponentNameIndexes [nameSno]].ToString ();
					nameSno++;
					nameIndex--;
				}
			}
		}
	
		// The player starts behind every rival, e.g. 4 rivals puts the player at 5th.
		playerPosNo = opponents.Length + 1;
		PlayerFacialExpressions.instance.playerPosText.GetComponent<TextMesh> ().text = playerPosNo + GetSerialNumberString (playerPosNo) + ".";
		playerRank = playerPosNo;
		playerName = PlayerPrefs.GetString ("PlayerName");
		// Names longer than 8 characters are cut to their first 8.
		if (playerName.Length > 8) {
			playerName = playerName.Substring (0, 8);
			print (playerName.Substring (0, 8));
			playerName = playerName;
		}
		PlayerFacialExpressions.instance.playerNameText.text = playerName;
		RankPalletsManager.instance.namesAsPerPositions [opponents.Length] = playerName;

		// As with names, the shuffle must run before the face indexes are fetched.
		OppFacialExprScript.instance.shuffleFacialIndexes ();
		opponentFacialIndexes = OppFacialExprScript.instance.getSelectedOpponentsFacialIndexes ();
		opponentFacialUIIndexes = OppFacialExprScript.instance.getSelectedUIFacialExpressionIndexes ();

		foreach (Transform opp in opponents) {
			foreach (Transform child in opp.gameObject.GetComponentsInChildren<Transform> ()) {
				if (child.gameObject.tag == "OppFacialExpr") {
					// faceCount starts at its field default of 0 and is not reset, so it pairs
					// faces with opponents only because Start runs once.
					child.gameObject.GetComponent<MeshRenderer> ().material = OppFacialExprScript.instance.oppFacialMats [opponentFacialIndexes [faceCount]];
					opp.gameObject.GetComponent<OpponentMovement> ().oppAssignedExpression = OppFacialExprScript.instance.oppFacialUIs [opponentFacialIndexes [faceCount]];
					faceCount++;
				}
			}
		}


		matSno = 0;
		// Uses the same reversed mapping as the name table, so each sprite lines up with its
		// rival's name.
		matIndex = opponents.Length - 1;
		RankPalletsManager.instance.expressionsAsPerPositions = new Sprite[oppLength + 1];
		foreach (Transform opp in opponents) {
			foreach (Transform child in opp.gameObject.GetComponentsInChildren<Transform> ()) {
				if (child.gameObject.tag == "OppFacialExpr") {
					RankPalletsManager.instance.expressionsAsPerPositions [matIndex] = OppFacialExprScript.instance.oppFacialUIs [opponentFacialIndexes [matSno]];
					matSno++;
					matIndex--;
				}
			}
		}
		// The player's slot begins with the first UI face sprite.
		RankPalletsManager.instance.expressionsAsPerPositions [opponents.Length] = OppFacialExprScript.instance.oppFacialUIs [0];
	}

	void Update ()
	{
		if (RollOn.oppRollOnFlag && !collideFlag) {
			collideFlag = true;
			// The player takes the rank held by the rolled-on opponent.
			playerPosNo = oppGameObjectNo;
			playerRank = playerPosNo;
			PlayerFacialExpressions.instance.playerPosText.GetComponent<TextMesh> ().text = playerPosNo + GetSerialNumberString (playerPosNo) + ". ";
			if (!MissedOppDashEffect.missGameOverFlag) {
				// Skipped when the miss game-over flag is set. For example, oppGameObjectNo 1
				// writes slot 0, but the rival's entry that was there is not moved elsewhere.
				RankPalletsManager.instance.namesAsPerPositions [playerRank - 1] = playerName;
				RankPalletsManager.instance.expressionsAsPerPositions [playerRank - 1] = PlayerFacialExpressions.playerFacialSprite;
			}
			StartCoroutine (ResetColliderFlag (0.8f));
			
		}
	}

	IEnumerator ResetColliderFlag (float time)
	{
		yield return new WaitForSeconds (time);
		collideFlag = false;
	}

	/// <summary>
	/// Returns only the suffix. 1, 21 and 31 give "st", 2, 22 and 32 give "nd", 3, 23 and 33 give
	/// "rd", and every other number, including 11 to 13, gives "th". For example, 22 becomes "22nd"
	/// at the call sites.
	/// </summary>
	string GetSerialNumberString (int sno)
	{
		string serialStr = "th";
		if (sno == 1 || sno == 21 || sno == 31) {
			serialStr = "st";
		}
		if (sno == 2 || sno == 22 || sno == 32) {
			serialStr = "nd";
		}
		if (sno == 3 || sno == 23 || sno == 33) {
			serialStr = "rd";
		}
		return serialStr;
	}

	public string FirstLetterUpperCaseSentence (string wholeText)
	{
		// Upper-cases the first character and lower-cases the rest, so "aLEX" becomes "Alex". An
		// empty string throws on the [0] index.
		return char.ToUpper (wholeText [0]) + (wholeText.Length > 1 ? wholeText.Substring (1).ToLower () : string.Empty);
	}




}
