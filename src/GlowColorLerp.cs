/*
 * Pulses an object's glow colour without end. Two coroutines hand off to each other: one eases the
 * material's _MKGlowTexColor toward targetColor for 0.8 s, and the other eases it back to the
 * colour read in Start for 0.8 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GlowColorLerp : MonoBehaviour {

    Color currentColor;
    Color originalColor;

    public Color targetColor = Color.yellow;

    private float startTime;
    private float endTime = 0.8f;

    [SerializeField, Range(0.01f, 0.1f)]
    private float lerpSpeed = 0.04f;

    // Use this for initialization
    void Start ()
    {
        currentColor = GetComponent<Renderer>().material.GetColor("_MKGlowTexColor");
        originalColor = currentColor;

       StartCoroutine(ColorTransition());
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    IEnumerator ColorTransition()
    {
        startTime = Time.time;
        while(Time.time < startTime + endTime)
        {
            // Each frame closes 4% of the remaining gap, so progress depends on frame rate. At 60
            // fps, 48 frames leave about 14% of the gap, so the colour never quite reaches the
            // target.
            currentColor = Color.Lerp(currentColor, targetColor, lerpSpeed);
            transform.GetComponent<Renderer>().material.SetColor("_MKGlowTexColor",currentColor);

            yield return null;
        }
        StartCoroutine(ColorReset());
    }

    IEnumerator ColorReset()
    {
        startTime = Time.time;
        currentColor = transform.GetComponent<Renderer>().material.GetColor("_MKGlowTexColor");

        while (Time.time < startTime + endTime)
        {
            currentColor = Color.Lerp(currentColor, originalColor, lerpSpeed);
            transform.GetComponent<Renderer>().material.SetColor("_MKGlowTexColor", currentColor);

            yield return null;
        }

        StartCoroutine(ColorTransition());
    }
}
