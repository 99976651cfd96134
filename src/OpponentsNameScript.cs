/*
 * Picks a set of opponent name indexes at random, stores them in PlayerPrefs as a
 * semicolon-separated string, and reads them back as a list of ints. shuffleOpponentIndexes must
 * have stored the string before getSelectedOpponentsIndexes runs, since the reader parses it and
 * expects at least CheckPositionManager.oppLength entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class OpponentsNameScript : MonoBehaviour {

	void Awake () {
	
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// The pool the stored indexes point into; Random.Range with an int upper bound excludes that
	/// bound, so every pick falls between 0 and Count - 1.
	/// </summary>
	public static List<string> opponentNames = new List<string>{"Jhon", "Chris","Napolean", "Geraro", "Chaplin", "Lamarr","Napolen", "Geraro M",
		"Bunk ","Adolt","Nabeek","Sundar","Ka Mon","Hitler","Rajak", "Kapoor","Tina","Ashlam","Naymore","Jack","Yukawa","Akmal","Marymore",
		"Ming","Stallin","Dave","Camerine","Rocky","Stiffer","Bekam","Cameron","Pengie","Harry", "Chris","Erac","Paba","Potter","Lamarr","Caton",
		"Picaso","Roh Mon","Angela","Al Salem","Zehra","Rahman","Marken","Salman","Mirza","Hikaru","Al Jassmi","Almeda","Deng","Yuzuki","Jasmin","Ahmed",
		"Yifei","Puttin","Danny","Renold","Bratman","Vlado","Dan Cage","Ryat","Bratty","J Diana","Alexa","Tony","Enrich","Diaz","Phoenix","Parkour","Igloses",
		"Einstein","Albert","Akbar","Kumar","Austin","Steve","Ismail","Rajiv","Hideki ","Sultan","Ayrto","Yao Li","Uttadam","Al Nayan","Antonio","Mao Yan",
		"Mary","Elta","Justy","Hammath","Erika","Jhonny","Trutendo","Qing Go","Adel","Scott","Charen","Penolo","Styles","Vega","Charlen","Penolope","Jun Hyne","Sebastain",
		"Hala Ali","Sindhu","Jenny","Veetene","Shams Ali","Nisha","Yusuke","Lubna","Ronado","Peng","Kagawa","Khalid","Souka","Ming","Alexander","Jk Rowl","T Weekan","Hugo",
		"Alex","Roman","Shevska","Jackson","Christo","Endrick","Margott ","Fransisco","Bey Suza","Fredrick","Shaly","Azhar","Shinji","Ayesha","Peta","Jintao","Dmitri",
		"Geldon","Justin B","Rosa","Zayn Myke","Sinatra","Thomas","Rafael","Kim Jong","Muller","Ali Hast","Rahul","Fujitani","Mansour","Joes","Bingning","Peter","Victoriya",
		"Brittney","Kyro Wan","Gordon","Frank","Paulin","Lorres"}; // 164 hardcoded names

	/// <summary>
	/// Draws one index per opponent and redraws until a candidate passes every check, then saves
	/// the picks with a trailing separator, for example "7;3;11;" for three opponents.
	/// </summary>
	public static void shuffleOpponentIndexes() {
		int[] pickedIndexes = new int[CheckPositionManager.oppLength];
		int newRandFlag = 0;
		string indexesString = string.Empty;
		for (int i = 0; i < CheckPositionManager.oppLength; i++) {
			do {
				newRandFlag = 0;
				pickedIndexes [i] = Random.Range (0, opponentNames.Count);
				for (int j = 0; j < i; j++) {
					// check for duplicate random numbers;
					if (pickedIndexes [i] == pickedIndexes [j]) { // Check for both indexes equal
						newRandFlag = 1;
						break;
					} else if (pickedIndexes [i] % CheckPositionManager.oppLength + 1 == pickedIndexes [j] % CheckPositionManager.oppLength + 1) {	// Check for both indexes equal from starting index to an index means first two Opps
						// Distinct indexes can still clash through their remainder: with oppLength
						// 5, 7 and 12 both give 7 % 5 + 1 = 3, so 12 is redrawn if 7 was picked
						// first.
						newRandFlag = 1;
						break;
					} else if (pickedIndexes [i] % CheckPositionManager.oppLength + 1 == PlayerPrefs.GetInt ("SelectedFlag") - 1) {	// Check for flag's index is not equal to any opponent
						// This flag test sits inside the comparison loop, so it only runs once
						// there is an earlier pick, that is for i above 0.
						newRandFlag = 1;
						break;
					}
				}

				// Check opp syncs with selected color index
				if (i == 0 && pickedIndexes [i] % CheckPositionManager.oppLength + 1 == PlayerPrefs.GetInt ("SelectedFlag") - 1) {
					// The same flag test for the first pick, which the inner loop never reaches
					// because there are no earlier picks to compare against.
					newRandFlag = 1;
				}
			} while (newRandFlag == 1);
			indexesString = indexesString + pickedIndexes [i].ToString () + ";";
		}
		PlayerPrefs.SetString ("SelectedOpponentNameIndexes", indexesString);
	}

	public static List<int> getSelectedOpponentsIndexes() {
		string indexesString = PlayerPrefs.GetString ("SelectedOpponentNameIndexes");
		var list = new List<int> ();
		// Split leaves an empty element after the trailing ';', which the loop never reads because
		// it stops after oppLength entries.
		var indxes = new List<string> (indexesString.Split (';'));
		for (int i = 0; i < CheckPositionManager.oppLength; i++) {
			list.Add(int.Parse(indxes[i]));
		}
		return list;
	}
}
