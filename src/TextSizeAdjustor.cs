/*
 * Each frame, once the Text on this object holds more than 20 characters, moves it to anchored y
 * -200 and sets its font size to 60; shorter text leaves both unchanged.
 */
using UnityEngine;

public class TextSizeAdjustor : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.GetComponent<RectTransform>().GetComponent<UnityEngine.UI.Text>().text.Length > 20)
        {
            this.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(this.gameObject.GetComponent<RectTransform>().anchoredPosition.x, -200);

            this.gameObject.GetComponent<RectTransform>().GetComponent<UnityEngine.UI.Text>().fontSize = 60;
        }
    }
}
