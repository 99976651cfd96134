/*
 * Fades two instruction texts in once the game starts, then fades them out again. Start makes
 * every text transparent, and Update launches the chain a single time when
 * GlobalValues.gameStarted turns true. The coroutines run in sequence, each starting the next: the
 * first text fades in, the second fades in while shrinking to 0.8 scale, the first fades out, and
 * the second fades out while shrinking to 0.5. instructionText needs at least two entries, because
 * elements 0 and 1 are used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;


public class BossLevelTextEffect : MonoBehaviour
{
    public Text[] instructionText;
    private bool isLevelStart;
    private bool istextEffectCompPresent;
    void Start()
    {
        for (int i = 0; i < instructionText.Length; i++)
        {
            // Sets the colour to white with alpha 0, so each text starts invisible.
            instructionText[i].gameObject.GetComponent<Text>().color = new Color(1f, 1f, 1f, 0f);
        }
        isLevelStart = false;
        istextEffectCompPresent = this.gameObject.GetComponent<BossLevelTextEffect>() != null;
    }

    void Update()
    {
        // isLevelStart makes this a one-shot trigger, so the chain never restarts while
        // gameStarted stays true.
        if(GlobalValues.gameStarted && !isLevelStart && istextEffectCompPresent)
        {
            isLevelStart = true;
            StartCoroutine(FirstTextLerp(0.75f));
        }
    }

    IEnumerator FirstTextLerp(float time)
    {
        // startTime is read before the delay, so the 0.75 s wait uses up part of the 1.75 s window
        // and the fade itself runs for about 1 s.
        float startTime = Time.time;
        float endTime = 1.75f;

        // The target keeps the current RGB and sets only alpha to 1; it is captured before the
        // wait.
        Color toCol = new Color(instructionText[0].gameObject.GetComponent<Text>().color.r, instructionText[0].gameObject.GetComponent<Text>().color.g, instructionText[0].gameObject.GetComponent<Text>().color.b, 1f);

        yield return new WaitForSeconds(time);
        while (Time.time < startTime + endTime)
        {
            // Lerp at 2.8 * deltaTime moves toward alpha 1 in ever smaller steps, so the text may
            // stop just short of fully opaque.
            instructionText[0].gameObject.GetComponent<Text>().color = Color.Lerp(instructionText[0].gameObject.GetComponent<Text>().color, toCol, 2.8f * Time.deltaTime);
            yield return null;
        }
        StartCoroutine(SecondTextLerp());
    }

    IEnumerator SecondTextLerp()
    {
        float startTime = Time.time;
        float endTime = 2f;

        Color toCol = new Color(instructionText[1].gameObject.GetComponent<Text>().color.r, instructionText[1].gameObject.GetComponent<Text>().color.g, instructionText[1].gameObject.GetComponent<Text>().color.b, 1f);

        Vector3 toScale = new Vector3(0.8f, 0.8f, 0.8f);
        while (Time.time < startTime + endTime)
        {
            instructionText[1].gameObject.GetComponent<Text>().color = Color.Lerp(instructionText[1].gameObject.GetComponent<Text>().color, toCol, 3f * Time.deltaTime);
            instructionText[1].gameObject.GetComponent<RectTransform>().localScale = Vector3.Lerp(instructionText[1].gameObject.GetComponent<RectTransform>().localScale, toScale, 3f * Time.deltaTime);
            yield return null;
        }
        StartCoroutine(FadeOutFirstTextLerp(0.2f));
    }

    IEnumerator FadeOutFirstTextLerp(float time)
    {
        float startTime = Time.time;
        float endTime = 1.75f;

        Color toCol = new Color(instructionText[0].gameObject.GetComponent<Text>().color.r, instructionText[0].gameObject.GetComponent<Text>().color.g, instructionText[0].gameObject.GetComponent<Text>().color.b, 0f);

        // Same pattern: the 0.2 s delay leaves about 1.55 s of fading, and the next fade's 0.1 s
        // delay leaves about 1.65 s.
        yield return new WaitForSeconds(time);
        while (Time.time < startTime + endTime)
        {
            instructionText[0].gameObject.GetComponent<Text>().color = Color.Lerp(instructionText[0].gameObject.GetComponent<Text>().color, toCol, 2.8f * Time.deltaTime);
            yield return null;
        }
        StartCoroutine(FadeOutSecondTextLerp(0.1f));
    }

    IEnumerator FadeOutSecondTextLerp(float time)
    {
        float startTime = Time.time;
        float endTime = 1.75f;

        Color toCol = new Color(instructionText[1].gameObject.GetComponent<Text>().color.r, instructionText[1].gameObject.GetComponent<Text>().color.g, instructionText[1].gameObject.GetComponent<Text>().color.b, 0f);

        Vector3 toScale = new Vector3(0.5f, 0.5f, 0.5f);
        yield return new WaitForSeconds(time);
        while (Time.time < startTime + endTime)
        {
            instructionText[1].gameObject.GetComponent<Text>().color = Color.Lerp(instructionText[1].gameObject.GetComponent<Text>().color, toCol, 2.8f * Time.deltaTime);
            instructionText[1].gameObject.GetComponent<RectTransform>().localScale = Vector3.Lerp(instructionText[1].gameObject.GetComponent<RectTransform>().localScale, toScale, 3f * Time.deltaTime);
            yield return null;
        }
    }
}
