using UnityEngine;

public class UpperCaseSentence : MonoBehaviour
{
    private string Sentence;
    private string updatedWord;
    private string finalString;

    // Start is called before the first frame update
    void Start()
    {
        Sentence = "dorin tk";
        print(FirstLetterUpperCaseSentence(Sentence));
    }

    // Update is called once per frame
    void Update()
    {

    }

    public string FirstLetterUpperCaseSentence(string wholeText)
    {
        finalString = string.Empty;
        string[] splitLine = wholeText.Split(' ');
        print("size of " + Sentence + " is " + splitLine.Length);
        for (int i = 0; i < splitLine.Length; i++)
        {
            updatedWord = FirstLetterCapital(splitLine[i]);
            // Every word, the last one included, gets a trailing space.
            finalString = finalString + updatedWord + " ";
        }
        return finalString;
    }

    public string FirstLetterCapital(string name)
    {
        // An empty word, from two spaces in a row, stays empty.
        char[] nametochar = name.ToCharArray();
        // Two-letter words starting with a lowercase vowel stay lowercase; every other non-empty
        // word is capitalised, e.g. "dorin tk" becomes "Dorin Tk ".
        if (nametochar.Length == 2)
        {
            if (nametochar[0] == 'a' || nametochar[0] == 'e' || nametochar[0] == 'i' || nametochar[0] == 'o' || nametochar[0] == 'u')
            {
                nametochar[0] = char.ToLower(nametochar[0]);
            }
            else
            {
                nametochar[0] = char.ToUpper(nametochar[0]);
            }
        }
        else if (nametochar.Length == 1)
        {
            nametochar[0] = char.ToUpper(nametochar[0]);
        }
        else if (nametochar.Length > 2)
        {
            nametochar[0] = char.ToUpper(nametochar[0]);
        }
        return new string(nametochar);
    }
}
