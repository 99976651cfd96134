/*
 * Holds the opponents' face materials and UI sprites, and chooses which face each opponent gets.
 * shuffleFacialIndexes picks one random index into oppFacialMats for each of
 * CheckPositionManager.oppLength opponents and saves them in PlayerPrefs as a string with a
 * semicolon after each index. Both getters read that same key back into a list of oppLength ints,
 * so it must have been saved before either is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OppFacialExprScript : MonoBehaviour {

	public static OppFacialExprScript instance;

    public Material[] oppFacialMats;
    public Sprite[] oppFacialUIs;
    public Material worriedExprMat;

	// Use this for initialization
	void Awake () {
		// Each Awake overwrites the static reference, so the last instance to wake is the one
		// used.
		instance = this;	
	}

	void Start () {
		
	}

    // Update is called once per frame
    void Update()
    {

    }

    public void shuffleFacialIndexes()
    {
        int[] oppIndexes = new int[CheckPositionManager.oppLength];
        int rejected = 0;
        string savedIndexes = string.Empty;
        for (int i = 0; i < CheckPositionManager.oppLength; i++)
        {
            // Draws again until the candidate passes every check below.
            do
            {
                rejected = 0;

                oppIndexes[i] = Random.Range(0, oppFacialMats.Length);

                for (int j = 0; j < i; j++)
                {
                    // Rejects a candidate that repeats an earlier index, shares the value index %
                    // oppLength + 1 with an earlier one (the % binds first), or has that value
                    // equal to SelectedFlag - 1. For example, with oppLength 3, indexes 1 and 4
                    // both give 2, so 4 is rejected after 1.
                    if ((oppIndexes[i] == oppIndexes[j]) || ((oppIndexes[i] % CheckPositionManager.oppLength + 1) == (oppIndexes[j] % CheckPositionManager.oppLength + 1)) || ((oppIndexes[i] % CheckPositionManager.oppLength + 1) == (PlayerPrefs.GetInt("SelectedFlag") - 1)))
                    {
                        rejected = 1;
                        break;
                    }


                }
                // When i is 0 the inner loop does not run, so the SelectedFlag check is repeated
                // here for the first opponent.
                if ((i == 0) && ((oppIndexes[i] % CheckPositionManager.oppLength + 1) == (PlayerPrefs.GetInt("SelectedFlag") - 1)))
                {
                    rejected = 1;
                }
            } while (rejected == 1);
            // The trailing semicolon makes Split yield one empty final entry, which the getters
            // skip by reading only the first oppLength entries.
            savedIndexes = savedIndexes + (oppIndexes[i].ToString()) + (";");
        }
        PlayerPrefs.SetString("SelectedOpponentFacialIndexes", savedIndexes);
    }

    public List<int> getSelectedOpponentsFacialIndexes()
    {
        string savedOppIndexes = PlayerPrefs.GetString("SelectedOpponentFacialIndexes");
        List<int> oppIndexes = new List<int>();
        List<string> values = new List<string>(savedOppIndexes.Split(new[] { ';' }));
        for (int i = 0; i < CheckPositionManager.oppLength; i++)
        {
            // int.Parse throws if the saved string holds fewer than oppLength entries, for example
            // when nothing has been saved yet and Split returns a single empty string.
            oppIndexes.Add(int.Parse(values[i]));
        }
        return oppIndexes;
    }
    public List<int> getSelectedUIFacialExpressionIndexes()
    {
        string savedUIExpressionIndexes = PlayerPrefs.GetString("SelectedOpponentFacialIndexes");
        List<int> oppUIIndexes = new List<int>();
        List<string> values = new List<string>(savedUIExpressionIndexes.Split(new[] { ';' }));
        for (int i = 0; i < CheckPositionManager.oppLength; i++)
        {
            oppUIIndexes.Add(int.Parse(values[i]));
        }
        return oppUIIndexes;
    }
}
