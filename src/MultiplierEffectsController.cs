/*
 * Each frame, shows the one effect object that matches ScoreManager's current multiplier and hides
 * the rest; while the multiplier is 1 or below, every effect is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplierEffectsController : MonoBehaviour
{
    public GameObject[] effects;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		// With no ScoreManager instance, the effects keep whatever state they already had.
		if(ScoreManager.instance != null)
        {
            if (ScoreManager.instance.multiplier > 1)
            {
                for (int i = 0; i < effects.Length; i++)
                {
                    
                    // effects[i] belongs to multiplier i + 2; for example, a multiplier of 3 shows
                    // effects[1]. A multiplier above effects.Length + 1 hides all of them.
                    if (ScoreManager.instance.multiplier == i + 2)
                    {
                        effects[i].SetActive(true);
                    }
                    else
                    {
                        effects[i].SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < effects.Length; i++)
                {
                    effects[i].SetActive(false);
                }
            }
        }
	}
    
}
