/*
 * When another script sets the static jumpFlag, clears it and waits 0.1 seconds. It then sets the
 * road material's _MKGlowTexColor to yellow, and back to cyan 1.7 seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MatColorChangeScript : MonoBehaviour
{

    public Material roadMat;
    public Material fromMat;
    public Material toMat;


    public static bool jumpFlag;
    void Start()
    {
        // roadMat points at fromMat, so the colour changes below are made on fromMat itself.
        roadMat = fromMat;
        jumpFlag = false;
    }

   

    IEnumerator SetJumpMat(float time)
    {
        yield return new WaitForSeconds(time);
        roadMat.SetColor("_MKGlowTexColor", Color.yellow);
        StartCoroutine(ResetMat(1.7f));
    }
    IEnumerator ResetMat(float time)
    {
        yield return new WaitForSeconds(time);
        roadMat.SetColor("_MKGlowTexColor", Color.cyan);
    }
    // Update is called once per frame
    void Update()
    {
       
        if (jumpFlag)
        {
            jumpFlag = false;
            StartCoroutine(SetJumpMat(0.1f));
        }
            
    }
}
