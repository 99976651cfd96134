/*
 * On start, shows the double-collect button and sets the popup background to a height of 400 at
 * anchored y -45, keeping its width and x position.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfflinePopUpButtons : MonoBehaviour {
    public RectTransform backGround;
    public RectTransform collectButton;
    public RectTransform collect2x;
    // Use this for initialization
    void Start () {
        collect2x.gameObject.SetActive(true);
        backGround.sizeDelta = new Vector2(backGround.sizeDelta.x, 400);
        backGround.anchoredPosition = new Vector2(backGround.anchoredPosition.x, -45);
    }
}
